/*
 * One of the garden's five gardeners, a walker of the grid. Garden hands a job to a free one
 * through the delegates; the gardener walks to the object's cell (MoveTo) and builds it
 * (ObjetoAcaoAtual). It is free again once that building is completed or gone.
 */
using UnityEngine;

public class Gardener : MovePathGrid
{
    public delegate void OperacaoGardenerVaiFazer(Gardener gardener);

    public delegate void OperacaoGardenerVaiFazerNaoTiver();

    public BaseSprite ObjetoAcaoAtual;

    public bool LivrePraTrabalhar()
    {
        return ObjetoAcaoAtual == null || ObjetoAcaoAtual.SaveData.BuldingCompleted;
    }

    /// <summary>
    /// Walks to the cell over every tile, roads or not.
    /// </summary>
    public void MoveTo(Vector2 gridPosition)
    {
        WalkTo(gridPosition, false);
    }
}
