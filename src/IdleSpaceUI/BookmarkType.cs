/*
 * UI bookmark tabs: buildings, upgrades, world reset, shop and fortune wheel.
 */
namespace IdleSpaceUI
{
	public enum BookmarkType
	{
		Buildings,
		Upgrades,
		Reset_world,
		Shop,
		Fortune_wheel
	}
}
