using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One line of the dialogue window. A press moves the dialogue to another stage or answers the
/// topic; ExitDialogue closes the window and lets the character walk on.
/// </summary>
public class QuestionButton : MonoBehaviour
{
    public Text QuestionText;
    public int QuestionNumber; // 1 to 6, from the top
    public GameObject Dialogue;

    public void OnClick()
    {
        DialogueWindowController window = Dialogue.GetComponent<DialogueWindowController>();
        if (window.DialogueLevel == 1f)
        {
            if (QuestionNumber == 2) { ExitDialogue(); return; }
            window.DialogueLevel = 2f;
        }
        else if (window.DialogueLevel == 2f)
        {
            if (QuestionNumber == 5) { ExitDialogue(); return; }
            // The same literals that UpdateDialogue compares with.
            window.DialogueLevel = new float[] { 2.1f, 2.2f, 2.3f, 2.4f }[QuestionNumber - 1];
            window.FirstSeen = false;
        }
        else
        {
            // Questions 1 to 5 of a topic are answers; question 6 goes back with none.
            if (QuestionNumber != 6)
            {
                Character(window.DialogueID).RandomFaith();
                int topic = (int)System.Math.Round((window.DialogueLevel - 2f) * 10f);
                PlayerPrefs.SetInt("Question" + topic + "_answered" + window.DialogueID, 1);
            }
            window.DialogueLevel = 2f;
        }
        window.UpdateDialogue();
    }

    public void ExitDialogue()
    {
        Dialogue.transform.localScale = new Vector3(0, 0, 0);
        KeyboardController keyboard = GameObject.Find("KeyboardController").GetComponent<KeyboardController>();
        keyboard.InDialogue = false;
        keyboard.InGame = true;
        // OpenDialogueWindow paused the walk.
        Character(Dialogue.GetComponent<DialogueWindowController>().DialogueID).isMoving = true;
    }

    // The character that the dialogue is with.
    NpcMovement Character(int id)
    {
        foreach (NpcMovement npc in FindObjectsOfType<NpcMovement>())
            if (npc.CharacterID == id) return npc;
        return null;
    }
}
