/*
 * One pooled cell of the board: whether it is part of the board and the token on it. Init places
 * it at its column and row; it comes with the level issue (8).
 */
using System;
using UnityEngine;

public class BoardTab : MonoBehaviour {
    public bool Visible;
    public Token Token;

    public void Init(Board board, int coluna, int linha) {
        throw new NotImplementedException();
    }
}
