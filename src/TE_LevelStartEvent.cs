/*
 * A LEVEL_START tracking event holding the level id, the total enemy count and the difficulty.
 * When they are unset, GetLevelId returns null, while GetEnemyNumber and GetDifficulty throw
 * because only the string cast accepts null.
 */
using UnityEngine;

public class TE_LevelStartEvent : TrackingEvent
{
    private string idLevelKey = "id_level";
    private string enemyTotalCountKey = "enemy_total_count";
    private string difficultyKey = "difficulty";

    public TE_LevelStartEvent() : base(EventType.LEVEL_START)
    {
    }

    public TE_LevelStartEvent(string levelId, int enemyNumber, SectionType difficulty) : base(EventType.LEVEL_START)
    {
        Init(levelId, enemyNumber, difficulty);
    }

    public void Init(string levelId, int enemyNumber, SectionType difficulty)
    {
        SetData(idLevelKey, levelId);
        SetData(enemyTotalCountKey, enemyNumber);
        SetData(difficultyKey, difficulty);
    }

    public string GetLevelId()
    {
        return (string)GetData(idLevelKey);
    }

    public int GetEnemyNumber()
    {
        return (int)GetData(enemyTotalCountKey);
    }

    public SectionType GetDifficulty()
    {
        return (SectionType)GetData(difficultyKey);
    }
}
