/*
 * Drives the garden screen's on-screen controls. Update polls IsoManager.instance every frame.
 * While roads are being built it shows the road cursor and road panel; otherwise it brings back
 * the store, play and buy-road buttons. Day and Night hide the switch behind a scaling Caveira
 * effect while IsoManager updates the scene. Leaving for a level or the main menu fades to black,
 * saves the Garden and Main data, then loads the loading scene with its target name set.
 */
using System;
using DG.Tweening;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until this component's Start has run.
    /// </summary>
    public static UIScript garden;
    public SpriteFadeInOut Black;
    public GameObject CameraZoomUI;

    public tk2dSprite CursorPathway;
    public GameObject TopInterface;
    public tk2dCamera UICamera;
    public GardenInterface btBuyPathway;
    public GardenInterface btPlay;

    public GardenInterface btStore;

    public GameObject btDay;
    public GameObject btNight;

    public GameObject Caveira;

    public GameObject dialogStore;
    public GameObject dialogGardens;

    public Tutorial dialogTutorial;
    public GardenInterface intefaceBuyButton;
    public GardenInterface interfaceCreateItem;
    public GardenInterface interfaceItemSelected;
    public GameObject interfaceLevelUp;
    public GardenInterface interfacePathway;
    public TMPro.TextMeshPro labellevel;
    public GameObject formMenuGarden;
    /// <summary>
    /// Whether the main controls should be visible; Update only brings the buttons back while this
    /// is true.
    /// </summary>
    public bool Showing = true;

    public void Awake()
    {
    }

    public void ShowHide()
    {
        // Ignored while the zoom controls are still animating, so a quick double press cannot
        // leave Showing out of step with the screen.
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;
        if (Showing)
        {
            Showing = false;
            HideAll();
        }
        else
        {
            Showing = true;
            ShowAll();
        }
    }

    public void HideAll()
    {
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;
        CameraZoomUI.GetComponent<SomeAparece>().Some();
        btPlay.GetComponent<SomeAparece>().Some();
        btBuyPathway.GetComponent<SomeAparece>().Some();
        btStore.GetComponent<SomeAparece>().Some();
        TopInterface.GetComponent<SomeAparece>().Some();
    }

    public void ShowAll()
    {
        if (DOTween.IsTweening(CameraZoomUI.transform))
            return;
        CameraZoomUI.GetComponent<SomeAparece>().Aparece();
        btPlay.GetComponent<SomeAparece>().Aparece();
        btBuyPathway.GetComponent<SomeAparece>().Aparece();
        btStore.transform.GetComponent<SomeAparece>().Aparece();
        TopInterface.GetComponent<SomeAparece>().Aparece();
    }

    private void Start()
    {
        garden = this;
        labellevel.SetText(LocalizationManager.GetTranslation("level"), Main.main.player.Level);
        Black.FadeOut();
        // The day button appears at night and the night button by day, so each one offers the
        // other mode.
        btDay.gameObject.SetActive(IsoManager.instance.Night);
        btNight.gameObject.SetActive(!IsoManager.instance.Night);
        Caveira.gameObject.SetActive(true);
        // Starts the cover at full size and shrinks it to nothing over one second, uncovering the
        // scene.
        Caveira.transform.localScale = new Vector3(100, 100, 100);
        Caveira.transform.DOScale(Vector3.zero, 1);
    }

    private void Options(tk2dUIItem obj)
    {
    }

    private void Buy(tk2dUIItem obj)
    {
        GardenTutorial.instance.CloseAllArrows();
        GameUtils.ShowDialog(dialogStore);
    }

    private void Update()
    {
        labellevel.SetText(LocalizationManager.GetTranslation("level"), Main.main.player.Level);
        // The create-item panel is hidden at once whenever no operation is running.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal && GardenInterface.interfaceVisible == interfaceCreateItem)
            HideInterface(interfaceCreateItem, 0);
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.BuildingRoad)
        {
            CursorPathway.gameObject.SetActive(true);
            var pos = IsoManager.instance.isoCamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            // The cursor sits 50 units up and to the right of the pointer's world position.
            CursorPathway.transform.position = new Vector3(pos.x + 50, pos.y + 50, pos.z);
            if (interfacePathWay.instance != null)
            {
                if (interfacePathWay.instance.Deleting)
                {
                    CursorPathway.SetSprite("remove_road");
                }
                else
                {
                    // The paving card's sprite name picks the cursor: "s" shows the pathway icon
                    // and "p" the pond icon. Delete mode overrides both.
                    if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "s")
                    {
                        CursorPathway.SetSprite("pathway");
                    }

                    if (IsoManager.instance.PathWaySendoConstruida.pavingObject.SpriteName == "p")
                    {
                        CursorPathway.SetSprite("pond_avatar");
                    }
                }
            }

            ShowInterface(interfacePathway);
            HideInterface(btBuyPathway, .5f);
            HideInterface(btStore, .5f);
            HideInterface(btPlay, .5f);
        }
        else
        {
            CursorPathway.gameObject.SetActive(false);
        }

        // Once road building ends, the road panel closes and the regular buttons return.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal &&
            GardenInterface.interfaceVisible == interfacePathway)
        {
            HideInterface(interfacePathway, .5f);
            ShowInterface(btBuyPathway);
            ShowInterface(btStore);
            ShowInterface(btPlay);
        }

        // With no panel open and the controls shown, the buttons are requested again every frame;
        // ShowInterface skips any that is already visible.
        if (IsoManager.instance.ActiveOperation == ActiveOperationType.Normal && !GardenInterface.interfaceVisible && garden.Showing)
        {
            ShowInterface(btBuyPathway);
            ShowInterface(btStore);
            ShowInterface(btPlay);
        }
    }

    public void ShowInterface(GardenInterface interfaceObject)
    {
        // Show is skipped when this panel is already the one recorded as visible.
        if (GardenInterface.interfaceVisible != interfaceObject)
            interfaceObject.Show();
    }

    public void HideInterface(GardenInterface interfaceObject, float Delay = .5f)
    {
        if (interfaceObject != null)
            interfaceObject.Hide(Delay);
    }

    public void UnSelect()
    {
        if (GardenInterface.interfaceVisible == interfaceItemSelected) HideInterface(interfaceItemSelected, .5f);
    }

    public void PlayLevel()
    {
        IsoManager.instance.UnSelectAll();
        // Clears the selection before the fade; saving and loading wait until the fade has
        // finished.
        Black.FadeIn(GoToLevel);
    }

    public void GoToLevel()
    {
        Garden.garden.Save();
        Main.main.Save();
        Loading.instance.FadeInEverything(() =>
        {
            LoadingScreenEmpty.LevelToLoad = "level";
            // The scene only starts loading after the loading overlay has faded in; LevelToLoad
            // tells the loading screen which scene comes next.
            SceneManager.LoadScene("loadingscreen");
        });
    }

    public void ShowMenu()
    {
        GameUtils.ShowDialog(formMenuGarden);
    }

    public void MainMenu()
    {
        Black.FadeIn(GoToMainMenu);
    }

    private void GoToMainMenu()
    {
        Garden.garden.Save();
        Main.main.Save();
        // A second fade runs after saving, before the loading overlay takes over.
        Black.FadeIn(BackToMainMenu);
    }

    private void BackToMainMenu()
    {
        Loading.instance.FadeInEverything(() =>
        {
            LoadingScreenEmpty.LevelToLoad = "mainmenu";
            SceneManager.LoadScene("loadingscreen");
        });        
    }

    public void BuyPathWay()
    {
        IsoManager.instance.PathWaySendoConstruida = BuyPlantCard.BuyPavingCard;
        BuyPlantCard.BuyPavingCard.BuyItem();
    }

    public void ZoomPlus()
    {
        // Each press changes the camera distance by 0.1, with no limit applied here.
        CameraZoom.cameraZoom.dist += .1f;
    }

    public void ZoomMinus()
    {
        CameraZoom.cameraZoom.dist -= .1f;
    }

    public void Day()
    {
        Caveira.gameObject.SetActive(true);
        Caveira.transform.localScale = Vector3.zero;
        // Timeline: the cover grows for one second with an exponential ease, and the mode flips
        // while the screen is covered. 0.1 seconds later, SomeCaveira waits 0.5 seconds and then
        // shrinks the cover over one more second. The UI is blocked for 2.5 seconds meanwhile.
        Caveira.transform.DOScale(new Vector3(100, 100, 100), 1).SetEase(Ease.InExpo).OnComplete(() =>
        {
            btDay.gameObject.SetActive(false);
            btNight.gameObject.SetActive(true);
            // The Night setter makes the Garden refresh its ambience.
            IsoManager.instance.Night = false;
            Invoke(nameof(SomeCaveira), .1f);
        });
        Main.main.SetBlockedUITickCount(2.5f);
    }

    public void SomeCaveira()
    {
        Caveira.transform.DOScale(Vector3.zero, 1).OnComplete(() => { Caveira.gameObject.SetActive(false); }).SetDelay(.5f);
    }

    public void Night()
    {
        Caveira.gameObject.SetActive(true);
        Caveira.transform.localScale = Vector3.zero;
        Caveira.transform.DOScale(new Vector3(100, 100, 100), 1).SetEase(Ease.InExpo).OnComplete(() =>
        {
            btDay.gameObject.SetActive(true);
            btNight.gameObject.SetActive(false);
            IsoManager.instance.Night = true;
            Invoke(nameof(SomeCaveira), .1f);
        });
        Main.main.SetBlockedUITickCount(2.5f);
    }

    public void Gardens()
    {
        // Player data is saved before the gardens dialog appears.
        Main.main.Save();
        GameUtils.ShowDialog(dialogGardens);
    }
}
