/*
 * A tutorial pop-up element that fades its sprite in when enabled and out on request. While
 * enabled it is listed in LevelTutorial.Items, which lets LevelTutorial.CloseTutorial fade out
 * every visible item at once.
 */
using System.Collections;
using UnityEngine;

public class TutoritalItem : MonoBehaviour
{
  public tk2dSprite sprite;

  private void Start()
  {
  }

  private void Update()
  {
  }

  private void OnEnable()
  {
    // Registers for CloseTutorial; OnDisable removes the item again.
    LevelTutorial.Items.Add(this);
    StartCoroutine(FadeIn());
  }

  public void Some()
  {
    // Only starts the fade, so CloseTutorial can loop over Items safely: the item leaves the list
    // only later, when the fade ends and the object is deactivated.
    StartCoroutine(FadeOut());
  }

  private void OnDisable()
  {
    LevelTutorial.Items.Remove(this);
  }

  public IEnumerator FadeIn()
  {
    var alpha = 0f;
    // Alpha rises by the frame time, so a full fade takes about one second.
    while (alpha < 1.0)
    {
      alpha = Mathf.Clamp(alpha + Time.deltaTime, 0.0f, 1f);
      sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
      yield return null;
    }
  }

  public IEnumerator FadeOut()
  {
    var alpha = 1f;
    while (alpha > 0.0)
    {
      alpha = Mathf.Clamp(alpha - Time.deltaTime, 0.0f, 1f);
      sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
      yield return null;
    }
    // Deactivating here triggers OnDisable, which takes the item off LevelTutorial.Items.
    gameObject.SetActive(false);
  }

  public void Show()
  {
    gameObject.SetActive(true);
  }
}
