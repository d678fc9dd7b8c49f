/*
 * One goal row on the results screen. Show sets the sprite and pops the row in after a delay, and
 * the tween's completion calls Magic, which starts Count. Count counts the quantity up over half a
 * second and then spawns the row's reward.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.Timeline;
using DG.Tweening;
using System.Collections;
using TMPro;

public class ObjectiveCompleted : MonoBehaviour {

    public tk2dSprite spriteObjective;
    public TextMeshPro labelQtde;
    public int Total;
    public int Gold;

    void Start() {
        
    }

        void Update() {
    }

    public void Show(string _sprite, float _delay, int _total, int _gold) {
        this.spriteObjective.SetSprite(_sprite);
    
        this.gameObject.transform.localScale = new Vector3(0, 0, 1);
        this.gameObject.SetActive(true);
        this.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBounce).SetDelay(_delay).OnComplete(Magic);
        Total = _total;
        Gold = _gold;
        // The special token sprite is drawn at 0.7 scale, and every other sprite at full size.
        spriteObjective.scale = (_sprite=="token_special_1") ? new Vector3(0.7f, 0.7f, 0.7f) : Vector3.one;
    }

    void Magic() {
        this.StartCoroutine("Count");
    }

    public IEnumerator Count() {
        float Value = 0f;
        float InitialGold = formLevelCompleted.instance.Gold;
        while (Value < 1f) {
            // Advances at two per second, so the count-up always takes half a second whatever
            // formLevelCompleted's Turbo is.
            Value = Mathf.Clamp(Value + Time.deltaTime*2, 0f, 1f);
            labelQtde.text = " x" + (int)((Total) * Value);
            MasterAudio.PlaySound("sfx-results-number-increase");
            yield return null;
        }
        // The "gem" sprite, set by formLevelCompleted.CheckObjective for gem goals, pays ten gems
        // per item, so 3 gems give 30. Every other goal pays its Gold value.
        if (this.spriteObjective.CurrentSprite.name == "gem") {
            CoinBonusLevelCompleted.Spawn(Total * 10, this.transform.position, "gem");
        } else {
            CoinBonusLevelCompleted.Spawn(Gold, this.transform.position, "gold");
        }
    }

    public void Hide() {
        // Only shrinks the row to zero; the object stays active.
        this.gameObject.transform.localScale = Vector3.zero;
    }
}
