/*
 * SpriteStatus is the name most files use for BaseSprite.BuildingStatusType; both name one enum.
 */
global using SpriteStatus = BaseSprite.BuildingStatusType;
