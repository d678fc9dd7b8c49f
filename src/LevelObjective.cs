/*
 * Shows one objective icon with a remaining count. FixedUpdate moves the displayed Value toward
 * the objective's remaining quantity at 20 units per second, so the count ticks down instead of
 * jumping. At zero it swaps the count for a completed marker and plays a sound once. Set links the
 * icon and the BoardObjective both ways.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class LevelObjective : MonoBehaviour
{
  public BoardObjective Objective;
  public tk2dSprite ObjectiveSprite;
  public TextMeshPro label;
  public GameObject Completed;
  public float Value;

  private void Start()
  {
  }

  private void FixedUpdate()
  {
    var remaining = Objective.Qtde - Objective.QtdeCompleted;
    // With a 0.02 s physics step this moves 0.4 per step, so going from 10 to 7 takes about eight
    // steps. The clamp stops it from passing the target.
    if (Value > remaining)
      Value = Mathf.Clamp(Value - Time.fixedDeltaTime * 20f, remaining, Value);
    if (Value < remaining)
      Value = Mathf.Clamp(Value + Time.fixedDeltaTime * 20f, Value, remaining);
    // The displayed count is truncated, so 6.6 shows " x 6".
    label.text = " x " + (int) Value;
    if (Value < 0.0)
    {
      Value = 0.0f;
      label.text = " x 0";
    }
    if (Value <= 0.0)
    {
      label.gameObject.SetActive(false);
      // The sound plays only on the step when the marker first turns on, not on every step at
      // zero.
      if (!Completed.gameObject.activeSelf)
        DarkTonic.MasterAudio.MasterAudio.PlaySound("sfx_objective_completed");
      Completed.gameObject.SetActive(true);
    }
    else
    {
      label.gameObject.SetActive(true);
      Completed.gameObject.SetActive(false);
    }
  }

  public void Set(string spriteId, BoardObjective _objective)
  {
    Objective = _objective;
    // The objective keeps a reference back to this icon.
    _objective.LevelObjective = this;
    ObjectiveSprite.SetSprite(spriteId);
    Value = Objective.Qtde - Objective.QtdeCompleted;
  }

  public void Glow()
  {
    if (DOTween.IsTweening(transform))
      return;
    // The scale is reset first so each glow grows from normal size; two yoyo loops grow it to 1.1
    // and back once.
    transform.localScale = Vector3.one;
    transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).SetEase(Ease.InOutBounce).SetLoops(2, LoopType.Yoyo);
  }
}
