/*
 * The level's shuffle of the board when no move is left, held by LevelInterface. It comes with the
 * level issue (8).
 */
using UnityEngine;

public class AutoShuffle : MonoBehaviour {
}
