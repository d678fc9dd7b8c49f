/*
 * One button in the garden picker. Start shows the garden number and its XP requirement, locks the
 * button while the player's XPLevel is below XPNeeded, and highlights and pulses the active
 * garden. OnEnable fills the completion bar from the matching saved garden, and ChangeGarden saves
 * and reloads the garden scene with the new index.
 */
using UnityEngine;
using DG.Tweening;

public class GardensButton : MonoBehaviour
{
    /// <summary>
    /// Index compared with ActiveGardenIndex; values 1 to 6 map to the player's Garden to Garden6
    /// fields.
    /// </summary>
    public int Garden = 0;
    public int XPNeeded = 0;
    public TMPro.TextMeshPro GardenNumber;
    public TMPro.TextMeshPro GardenXP;
    public GameObject GardenLock;
    public tk2dSprite GardenButton;
    public float GardenCompleted;
    public TMPro.TextMeshPro GardenCompletedLabel;
    public tk2dClippedSprite FillSprite;

    protected void Start()
    {
        this.GardenNumber.text = this.Garden.ToString();
        this.GardenXP.text = XPNeeded.ToString();
        // A locked button disables both its UI item and its collider, so it cannot be clicked.
        GardenLock.gameObject.SetActive(Main.main.player.XPLevel < XPNeeded);
        this.GetComponent<tk2dUIItem>().enabled = !GardenLock.activeSelf;
        this.GetComponent<BoxCollider>().enabled = !GardenLock.activeSelf;
        GardenButton.SetSprite(Main.main.player.ActiveGardenIndex != Garden ? "garden_off" : "garden_on");
        if (Main.main.player.ActiveGardenIndex == Garden)
        {
            // Pulses to 1.05 scale and back forever while this garden is active.
            transform.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.3f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// Any other index, or a null garden, leaves GardenCompleted at its previous value. For
    /// example, 0.499 shows "49%" and clips the fill to its left 49.9%; at 0 the label's parent is
    /// hidden.
    /// </summary>
    void UpdatePercentage()
    {
        switch (Garden)
        {
            case 1:
                if (Main.main.player.Garden != null)
                {
                    GardenCompleted = Main.main.player.Garden.CompletedPercentage;
                }
                break;
            case 2:
                if (Main.main.player.Garden2 != null)
                {
                    GardenCompleted = Main.main.player.Garden2.CompletedPercentage;
                }
                break;
            case 3:
                if (Main.main.player.Garden3 != null)
                {
                    GardenCompleted = Main.main.player.Garden3.CompletedPercentage;
                }
                break;
            case 4:
                if (Main.main.player.Garden4 != null)
                {
                    GardenCompleted = Main.main.player.Garden4.CompletedPercentage;
                }
                break;
            case 5:
                if (Main.main.player.Garden5 != null)
                {
                    GardenCompleted = Main.main.player.Garden5.CompletedPercentage;
                }
                break;
            case 6:
                if (Main.main.player.Garden6 != null)
                {
                    GardenCompleted = Main.main.player.Garden6.CompletedPercentage;
                }
                break;
        }
        this.GardenCompletedLabel.transform.parent.gameObject.SetActive(GardenCompleted > 0);
        this.GardenCompletedLabel.text = Mathf.FloorToInt(GardenCompleted * 100) + "%";
        FillSprite.ClipRect = new Rect(0, 0, GardenCompleted, 1);

    }
    /// <summary>
    /// Runs on every enable, so the percentages refresh each time the picker is shown.
    /// </summary>
    public void OnEnable()
    {
        UpdatePercentage();
    }
    protected void Update()
    {
    }

    /// <summary>
    /// Does nothing for the active garden. Otherwise it saves while the old index is still set,
    /// switches the index, and loads the garden scene, whose Garden.Start calls the player's
    /// LoadGarden.
    /// </summary>
    public void ChangeGarden()
    {
        if (Main.main.player.ActiveGardenIndex != this.Garden)
        {
            Main.main.Save();
            Main.main.player.ActiveGardenIndex = this.Garden;
            Loading.instance.LoadLevel("garden");
        }
    }
}
