using UnityEngine;

public class KeyboardController : MonoBehaviour
{
	public GameObject CameraMap, Book;
	public int VerticalState = 1;
	public int HorizontalState = 1;
	public bool Menu = true, Game = false;
	private bool mapEnabled;
	public bool InSettings = false;
	public bool InGame = true;
	public bool InDialogue;
	public bool InPause;
	/// <summary>
	/// The "sound" setting is read on every physics step, so a volume change applies at once. A
	/// missing key reads as 0, which mutes this source.
	/// </summary>
	private void FixedUpdate()
	{
		gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sound");
	}
	// Update is called once per frame
	private void Update()
	{
		//карта
		if (Input.GetKeyUp(KeyCode.Tab))
		{
			// The map only toggles during play, and never in a dialogue or while paused.
			if (Game == true && InDialogue == false && InPause == false)
			{
				if (mapEnabled == false)
				{
					GetComponent<AudioSource>().Play();
					CameraMap.SetActive(true);
					Book.SetActive(true);
					mapEnabled = true;
					InGame = false;
				}
				else
				{
					CameraMap.SetActive(false);
					Book.SetActive(false);
					mapEnabled = false;
					InGame = true;
				}
			}
		}
		//escape
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			//когда запущено главное меню
			if (Menu == true)
			{
				//если открыты настройки
				if (InSettings == true)
				{
					// Settings is hidden by zero scale rather than being deactivated.
					// GameObject.Find skips inactive objects, so this lookup needs it to stay
					// active.
					GameObject.Find("Settings").transform.localScale = new Vector3(0, 0, 0);
					InSettings = false;
				}
				else
				//если открыто главное меню
				{
					Application.Quit();
				}
			}
			//когда запущена игра
			if (Game == true)
			{
				//если в игре
				if (InGame == true)
				{
					//открыть пауз меню
					GameObject.Find("PauseScreen").transform.localScale = new Vector3(1, 1, 1);
					// This branch is reached only when InGame is true. An open map sets InGame to
					// false, so Escape closes the map instead of pausing.
					Time.timeScale = 0f;
					InGame = false;
					InPause = true;
				}
				else
				//если открыт пауз-menu
				if (InPause == true)
				{
					//вернуться в игру
					GameObject.Find("PauseScreen").transform.localScale = new Vector3(0, 0, 0);
					// This restores normal time after the pause froze time-scaled movement.
					Time.timeScale = 1f;
					InGame = true;
					InPause = false;
				}
				else 
				//если открыт диалог
				if (InDialogue == true)
				{
					//закрыть диалог кнопкой выхода
					GameObject.Find("Question1").GetComponent<QuestionButton>().ExitDialogue();
					InDialogue = false;
					InGame = true;
				}
				else
				//если открыта карта
				if (mapEnabled == true)
				{
					CameraMap.SetActive(false);
					Book.SetActive(false);
					mapEnabled = false;
					InGame = true;
				}
			}
		}
	}
}
