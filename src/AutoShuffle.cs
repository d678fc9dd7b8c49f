/*
 * The level's shuffle of the board when no move is left, held by LevelInterface. Finding moves is
 * the board's matching, which these files do not have, so nothing here is called.
 */
using UnityEngine;

public class AutoShuffle : MonoBehaviour
{
}
