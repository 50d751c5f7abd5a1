// t_ocean.Difficulty holds these numbers.
public enum StarOceanDifficultyLevelEnum
{
    StarOceanDifficultyLevel_Normal = 1,
    StarOceanDifficultyLevel_Nightmare = 2,
    StarOceanDifficultyLevel_Hell = 3
}
