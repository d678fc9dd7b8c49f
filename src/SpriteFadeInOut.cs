/*
 * Fades a tk2d sprite, plain or sliced (a black cover, a logo, a token), in and out over
 * FadeTime. FadeIn activates the object and raises the alpha to 1, optionally from transparent
 * and with a call when done; FadeOut lowers it to exactly 0 and leaves the object active. A new
 * fade replaces the one running. FadeOutAll fades out every enabled one.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpriteFadeInOut : MonoBehaviour
{
    public static List<SpriteFadeInOut> All = new List<SpriteFadeInOut>();

    public tk2dBaseSprite _sprite;
    public float FadeTime = 0.5f;

    private Tween fade;

    private void Awake()
    {
        if (_sprite == null)
            _sprite = GetComponent<tk2dBaseSprite>();
    }

    private void OnEnable()
    {
        All.Add(this);
    }

    private void OnDisable()
    {
        All.Remove(this);
    }

    public void FadeIn()
    {
        FadeIn(false, null);
    }

    public void FadeIn(Action onComplete)
    {
        FadeIn(false, onComplete);
    }

    /// <summary>
    /// With fromTransparent the sprite starts at alpha 0 before fading in.
    /// </summary>
    public void FadeIn(bool fromTransparent)
    {
        FadeIn(fromTransparent, null);
    }

    private void FadeIn(bool fromTransparent, Action onComplete)
    {
        if (_sprite == null)
            _sprite = GetComponent<tk2dBaseSprite>();
        gameObject.SetActive(true);
        if (fromTransparent)
            _sprite.color = new Color(_sprite.color.r, _sprite.color.g, _sprite.color.b, 0f);
        FadeTo(1f, onComplete);
    }

    public void FadeOut()
    {
        if (_sprite == null)
            _sprite = GetComponent<tk2dBaseSprite>();
        FadeTo(0f, null);
    }

    public static void FadeOutAll()
    {
        foreach (var f in All.ToArray())
            f.FadeOut();
    }

    private void FadeTo(float alpha, Action onComplete)
    {
        if (fade != null)
            fade.Kill();
        fade = DOTween.ToAlpha(() => _sprite.color, x => _sprite.color = x, alpha, FadeTime).OnComplete(() =>
        {
            fade = null;
            if (onComplete != null)
                onComplete();
        });
    }
}
