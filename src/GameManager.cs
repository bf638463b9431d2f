using System;

public class GameManager : Singleton<GameManager>
{
    public event Action<State, State> gameStateChangedEvent;

    public enum State
    {
        MainScreen,
        Playing,
        ContinueGameScreen,
        ContinueAfterFail,
        Failed,
        RestartScreen
    }

    private State gameState = State.MainScreen;

    /// <summary>
    /// gameStateChangedEvent (previous, new) is raised only when the value changes.
    /// </summary>
    public State GameState
    {
        get { return gameState; }
        set
        {
            if (gameState != value)
            {
                var prevState = gameState;
                gameState = value;
                if (gameStateChangedEvent != null)
                    gameStateChangedEvent(prevState, value);
            }
        }
    }
}
