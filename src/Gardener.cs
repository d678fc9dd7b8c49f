/*
 * One of the garden's five gardeners. Garden hands a job to a free one through the delegates;
 * the gardener walks to the object's cell and builds it (ObjetoAcaoAtual). Walking and the free
 * check come with the garden issue (5).
 */
using System;
using UnityEngine;

public class Gardener : MonoBehaviour {
    public delegate void OperacaoGardenerVaiFazer(Gardener gardener);

    public delegate void OperacaoGardenerVaiFazerNaoTiver();

    public BaseSprite ObjetoAcaoAtual;

    public bool LivrePraTrabalhar() {
        throw new NotImplementedException();
    }

    public void MoveTo(Vector2 gridPosition) {
        throw new NotImplementedException();
    }
}
