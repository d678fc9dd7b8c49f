/*
 * A board's play configuration, saved in the level file next to its info and objectives. The
 * level issue (8) gives it the settings the board reads.
 */
using System;

[Serializable]
public class BoardConfiguration {
}
