using UnityEngine;

public class ScoreManager : Singleton<ScoreManager>
{
    [HideInInspector] public int CurrentScore;
}
