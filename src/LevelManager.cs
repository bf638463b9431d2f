using UnityEngine;

public class LevelManager : Singleton<LevelManager>
{
    public TextMessageController textMessagePrefab;

    [HideInInspector] public bool alreadyUsedResque;

    void Awake()
    {
        // Taking the rescue uses it up; a new run from the main or restart screen gives it back.
        Singleton<GameManager>.Instance.gameStateChangedEvent += (prevState, newState) =>
        {
            if (newState == GameManager.State.ContinueAfterFail)
                alreadyUsedResque = true;
            else if (newState == GameManager.State.MainScreen || newState == GameManager.State.RestartScreen)
                alreadyUsedResque = false;
        };
    }
}
