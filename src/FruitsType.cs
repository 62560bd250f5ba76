/// <summary>
/// One member per fruit in GameServer's arrayOfFruitsClips, in the same order.
/// </summary>
public enum FruitsType
{
	Apple,
	Banana,
	Cabbage,
	Cherries,
	Corn,
	Cucumbers,
	Eggplant,
	Lemon,
	Pear,
	PineApple,
	Pumkin,
	Strawberry,
	Tomato
}
