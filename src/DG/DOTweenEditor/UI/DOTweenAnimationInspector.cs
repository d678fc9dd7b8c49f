/*
 * An editor class whose inspector drawing is overridden to draw nothing, so any inspector it
 * serves shows no fields.
 */
using System;
using UnityEngine;
using UnityEditor;
using DG.DOTweenEditor;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using Object = UnityEngine.Object;

namespace DG.DOTweenEditor.UI
{
    public class DOTweenAnimationInspector : Editor
    {
        #region Methods

        public override void OnInspectorGUI() {}
        #endregion
    }
}
