/*
 * The character who speaks a tutorial hint in the Tutorial dialog.
 */
public enum TutorialPerson
{
    Jack,
    Princess
}
