/*
 * Upgrade identifiers numbered 0 to 7, with NONE as -1.
 */
using UnityEngine;

public enum UpgradeType
{
	NONE = -1,
	ARMADILLO_BACON = 0,
	VOLCANITE_CHILI = 1,
	CLOUD_BERRIES = 2,
	DUST_TRUFFLES = 3,
	MAGNITE_MARMELADE = 4,
	RAINBOW_SUGAR = 5,
	PHOENIX_PEAR = 6,
	THE_MIGHTY_MEAL = 7
}
