/*
 * Enumerations naming build stages, target platforms and purchasable objects.
 */
using UnityEngine;

public enum BuildTypes
{
	Development = 0,
	UA = 1,
	SoftLaunch = 2,
	Launch = 3
}

public enum Platforms
{
	iOs = 0,
	Android = 1
}

public enum PurchasingObjects
{
	None = 0
}
