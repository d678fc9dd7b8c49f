/*
 * What IsoManager is doing: nothing special, placing a bought object, or painting pathways and
 * ponds.
 */
public enum ActiveOperationType
{
    Normal,
    Building,
    BuildingRoad
}
