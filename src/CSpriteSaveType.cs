/*
 * Which garden save list a CSpriteSave joins: the player's bought items or the garden's scenario.
 */
public enum CSpriteSaveType
{
    ScenarioItem,
    BoughtItem
}
