/// <summary>
/// The states of a level in play; CarMovementHandler drives only during GamePlay.
/// </summary>
public enum GAME_STATE
{
	CountDownTimer,
	Instruction,
	GamePlay,
	Pause,
	LevelFailed,
	LevelCompleted
}
