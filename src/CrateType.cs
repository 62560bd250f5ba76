/// <summary>
/// One member per crate kind in GameServer's arrayOfCratesClips; a crate's CrateManager holds its
/// kind and GameServer.arrayOfCratesAnswers names the right one for each question.
/// </summary>
public enum CrateType
{
	Beets,
	Broccolis,
	Cabbages,
	Carrots,
	Corns,
	Cucumbers,
	Eggplants,
	Lemons,
	Onion,
	Oranges,
	Pears,
	Pineapple,
	Potatos,
	Rutabagas,
	Banana,
	Tomatos,
	Turnips
}
