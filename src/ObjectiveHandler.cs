using UnityEngine;

/// <summary>
/// Counts the level's objectives met; meeting the last one shows the level-complete dialog.
/// </summary>
public class ObjectiveHandler : MonoBehaviour
{
    public static ObjectiveHandler instance;
    public int totalObjectives = 1;
    int objectivesMet;

    void Awake()
    {
        instance = this;
    }

    public void EnemyKilled()
    {
        objectivesMet++;
        if (objectivesMet == totalObjectives)
        {
            GameDialogs.instance.Dia_Complete();
        }
    }
}
