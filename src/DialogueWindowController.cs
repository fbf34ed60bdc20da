/*
 * Fills a dialogue panel's answer buttons and the character's reaction line with localized text
 * chosen by the current stage in DialogueLevel. It then fades and locks any of the first four
 * buttons whose topic was already answered with this character, and writes the faith counter.
 * UpdateDialogue is the single entry point: it sets texts and visibility first, then calls the
 * four CheckQuestion methods, which read the same DialogueLevel and DialogueID fields together
 * with saved PlayerPrefs flags. Callers must set DialogueLevel, DialogueID, DialogueFaith and
 * FirstSeen before calling it, since every value shown comes from them.
 */
using UnityEngine;
using UnityEngine.UI;
using LocalizeSpace;

public class DialogueWindowController : MonoBehaviour
{
    public Image PersonImage;
    public Text PersonName, PersonReaction, FaithLevel;
    /// <summary>
    /// Each of Question1 to Question6 needs a QuestionButton component for its label, and Question1
    /// to Question4 also need a Button for locking. The part objects on the next lines are
    /// recolored to show the answered or selected state; Question5 has none because it is never
    /// faded.
    /// </summary>
    public GameObject Question1, Question2, Question3, Question4, Question5, Question6;
    public GameObject Question1_numberImage, Question1_numberText, Question1_text;
    public GameObject Question2_numberImage, Question2_numberText, Question2_text;
    public GameObject Question3_numberImage, Question3_numberText, Question3_text;
    public GameObject Question4_numberImage, Question4_numberText, Question4_text;
    public GameObject Question6_image, Question6_numberImage, Question6_numberText, Question6_text;
    public Sprite Alpha, Red, Selected, NotSelected;
    /// <summary>
    /// Compared by exact float equality against 1, 2, 2.1, 2.2, 2.3 and 2.4. Any other value
    /// matches no branch, so labels and visibility stay as they were while the four checks and the
    /// faith line still run.
    /// </summary>
    public float DialogueLevel;
    /// <summary>
    /// DialogueID is appended to the "Name" key and to the PlayerPrefs answered keys, so each
    /// character has its own name and its own answered flags. DialogueFaith over
    /// DialogueStandartFaith is the shown counter.
    /// </summary>
    public int DialogueID, DialogueFaith, DialogueStandartFaith;
    /// <summary>
    /// Read only at stage 2: when true the reaction line is replaced with the character's greeting,
    /// and when false the previous reaction text stays.
    /// </summary>
    public bool FirstSeen = true;
    public void UpdateDialogue()
    {
        // Stage 1 offers two choices only, so buttons 3 to 6 are hidden.
        if (DialogueLevel == 1f)
        {
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A0");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A1");
            Question3.SetActive(false);
            Question4.SetActive(false);
            Question5.SetActive(false);
            Question6.SetActive(false);
        }
        if (DialogueLevel == 2f)
        {
            // Before button 6 is hidden on returning to stage 2, its background and number sprites
            // get the unselected look and its texts turn black, so it does not reappear
            // highlighted when a 2.x stage shows it again.
            if (Question6.activeInHierarchy)
            {
                Question6_image.GetComponent<Image>().sprite = Alpha;
                Question6_numberImage.GetComponent<Image>().sprite = NotSelected;
                Question6_numberText.GetComponent<Text>().color = new Color(0, 0, 0, 255);
                Question6_text.GetComponent<Text>().color = new Color(0, 0, 0, 255);
                Question6.SetActive(false);
            }
            // Buttons 3 to 5 are made visible here and stay visible through the 2.x stages, which
            // only add button 6.
            Question3.SetActive(true);
            Question4.SetActive(true);
            Question5.SetActive(true);
            if (FirstSeen)
                PersonReaction.text = Localizator.Instance.GetWord("Name" + DialogueID) + Localizator.Instance.GetWord("B0");
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A01");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A02");
            Question3.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A03");
            Question4.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A04");
            Question5.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A05");
        }
        if (DialogueLevel == 2.1f)
        {
            // Each 2.x stage sets its own reaction and first five labels, but button 6 gets the
            // same "A015" label in all four stages.
            Question6.SetActive(true);
            PersonReaction.text = Localizator.Instance.GetWord("Name" + DialogueID) + Localizator.Instance.GetWord("B01");
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A010");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A011");
            Question3.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A012");
            Question4.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A013");
            Question5.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A014");
            Question6.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A015");
        }
        if (DialogueLevel == 2.2f)
        {
            Question6.SetActive(true);
            PersonReaction.text = Localizator.Instance.GetWord("Name" + DialogueID) + Localizator.Instance.GetWord("B02");
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A020");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A021");
            Question3.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A022");
            Question4.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A023");
            Question5.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A024");
            Question6.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A015");
        }
        if (DialogueLevel == 2.3f)
        {
            Question6.SetActive(true);
            PersonReaction.text = Localizator.Instance.GetWord("Name" + DialogueID) + Localizator.Instance.GetWord("B03");
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A030");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A031");
            Question3.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A032");
            Question4.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A033");
            Question5.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A034");
            Question6.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A015");
        }
        if (DialogueLevel == 2.4f)
        {
            Question6.SetActive(true);
            PersonReaction.text = Localizator.Instance.GetWord("Name" + DialogueID) + Localizator.Instance.GetWord("B04");
            Question1.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A040");
            Question2.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A041");
            Question3.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A042");
            Question4.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A043");
            Question5.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A044");
            Question6.GetComponent<QuestionButton>().QuestionText.text = Localizator.Instance.GetWord("A015");
        }
        // Topics answered with this character are faded at stage 2 only; the other stages use these
        // buttons for other lines.
        CheckQuestion1();
        CheckQuestion2();
        CheckQuestion3();
        CheckQuestion4();
        // A zero or negative DialogueFaith is shown as 0. For example, DialogueFaith -3 with
        // DialogueStandartFaith 10 gives the faith word, a tab and "0/10", while 7 gives "7/10".
        if (DialogueFaith <= 0) FaithLevel.text = Localizator.Instance.GetWord("faith") + "\t0/" + DialogueStandartFaith;
        else FaithLevel.text = Localizator.Instance.GetWord("faith") + "\t" + DialogueFaith + "/" + DialogueStandartFaith;
    }
    /// <summary>
    /// Fades and disables button 1 only at stage 2 and only when the saved flag for this character
    /// is 1. For example, DialogueID 3 reads "Question1_answered3", and a missing key reads as 0,
    /// so the button stays active. At any other stage the else branch restores the normal colors
    /// and re-enables it, undoing a fade left from an earlier stage 2.
    /// </summary>
    private void CheckQuestion1()
    {
        if (DialogueLevel == 2f && PlayerPrefs.GetInt("Question1_answered" + DialogueID) == 1)
        {
            // Color32 alpha 120 out of 255 leaves these parts at about 47% opacity.
            Question1_numberImage.GetComponent<Image>().color = new Color32(255, 255, 255, 120);
            Question1_numberText.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question1_text.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question1.GetComponent<Button>().interactable = false;
        }
        else
        {
            Question1_numberImage.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            Question1_numberText.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question1_text.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question1.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Same rule as CheckQuestion1, applied to button 2 and keyed by "Question2_answered" plus
    /// DialogueID.
    /// </summary>
    private void CheckQuestion2()
    {
        if (DialogueLevel == 2f && PlayerPrefs.GetInt("Question2_answered" + DialogueID) == 1)
        {
            Question2_numberImage.GetComponent<Image>().color = new Color32(255, 255, 255, 120);
            Question2_numberText.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question2_text.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question2.GetComponent<Button>().interactable = false;
        }
        else
        {
            Question2_numberImage.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            Question2_numberText.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question2_text.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question2.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Same rule for button 3, keyed by "Question3_answered" plus DialogueID; button 3 is hidden at
    /// stage 1 but still reset.
    /// </summary>
    private void CheckQuestion3()
    {
        if (DialogueLevel == 2f && PlayerPrefs.GetInt("Question3_answered" + DialogueID) == 1)
        {
            Question3_numberImage.GetComponent<Image>().color = new Color32(255, 255, 255, 120);
            Question3_numberText.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question3_text.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question3.GetComponent<Button>().interactable = false;
        }
        else
        {
            Question3_numberImage.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            Question3_numberText.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question3_text.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question3.GetComponent<Button>().interactable = true;
        }
    }
    /// <summary>
    /// Same rule for button 4, keyed by "Question4_answered" plus DialogueID. There is no check for
    /// button 5, so it is never locked.
    /// </summary>
    private void CheckQuestion4()
    {
        if (DialogueLevel == 2f && PlayerPrefs.GetInt("Question4_answered" + DialogueID) == 1)
        {
            Question4_numberImage.GetComponent<Image>().color = new Color32(255, 255, 255, 120);
            Question4_numberText.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question4_text.GetComponent<Text>().color = new Color32(0, 0, 0, 120);
            Question4.GetComponent<Button>().interactable = false;
        }
        else
        {
            Question4_numberImage.GetComponent<Image>().color = new Color(255, 255, 255, 255);
            Question4_numberText.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question4_text.GetComponent<Text>().color = new Color(0, 0, 0, 255);
            Question4.GetComponent<Button>().interactable = true;
        }
    }
}
