/*
 * Moves one wandering NPC and handles the player's hover and click on it. After a random wait, the
 * NPC walks forward while steering toward each waypoint of a shared WaypointsManager. It hides
 * after the last waypoint and, after another random wait, starts again from the first. Update
 * moves and turns it and calls NextPoint near each point, while the coroutines and RepeatWay
 * switch visibility, the collider and isMoving together. Faith is saved in PlayerPrefs per object
 * name and lowered by RandomFaith. Hovering runs CheckStatus to pick a talk or capture cursor, and
 * OnClick uses those flags to open the shared dialogue window or to move the player into this NPC.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The object needs a CircleCollider2D and an AudioSource. Both are fetched with GetComponent on
/// every use rather than cached. The collider is switched together with the scale, so a hidden NPC
/// gets no mouse events.
/// </summary>
public class NpcMovement : MonoBehaviour 
{

    /// <summary>
    /// The waypoints list is read on enable, at each waypoint and on every restart. Its order is
    /// the walking order, and index 0 is also the spawn point for RepeatWay.
    /// </summary>
    public WaypointsManager waypointsManager; // Чтобы вытащить наши путевые точки (в инспекторе добавитьWaypoints manager )
    /// <summary>
    /// Frames are shown in array order and wrap back to index 0. The array must have at least one
    /// sprite before Animation runs.
    /// </summary>
    public Sprite[] AnimationImages; // Хранит в себе картинки проигрываемой анимации
    /// <summary>
    /// The child must carry a UI Image. Animation swaps its sprite, and a capture copies the frame
    /// it currently shows onto the player.
    /// </summary>
    public GameObject ChildImage; // Картинки хранятся здесь
    /// <summary>
    /// The player object must carry both a PlayerMovement and an Image component. The Image takes
    /// this NPC's look on capture, and PlayerMovement holds the ID and counters.
    /// </summary>
    public GameObject Player;
    /// <summary>
    /// The dialogue window is shared and is shown by scaling it to one. Its
    /// DialogueWindowController receives this NPC's ID and faith values.
    /// </summary>
    public GameObject Dialogue;
    /// <summary>
    /// The faith label holds a Text component. It is scaled up and back down by
    /// reduceFaithAnimation to flash the faith loss.
    /// </summary>
    public GameObject FaithText;
    public Texture2D cursorTextureStandart; 
    public Texture2D cursorTextureDialogue;
    public Texture2D cursorTextureInvade;
    /// <summary>
    /// Hotspot zero puts the click point of every cursor texture at its top-left corner.
    /// </summary>
    private Vector2 cursorSpot = Vector2.zero;
    /// <summary>
    /// This is the point Update steers toward and measures distance to. It is set only from the
    /// waypoints list, in OnEnable and NextPoint.
    /// </summary>
    private Transform TargetWay; //Текущая путевая точка
    private Vector3 startPosition; //Стартовая позиция NPC 
    public int TempleID; // На какой храм работает перс.
    /// <summary>
    /// The ID selects who may talk to this NPC, which portrait and localized name the dialogue
    /// shows, and which achievements a capture unlocks. On capture it becomes the player's
    /// PlayerID.
    /// </summary>
    public int CharacterID = 60;
    /// <summary>
    /// While Faith is zero or more the NPC can only be talked to. Once RandomFaith drives it below
    /// zero, the NPC can be captured.
    /// </summary>
    public int Faith; // Степень веры
    private CursorMode cursorMode = CursorMode.Auto;
    private float startTime;
    private float delay;
    /// <summary>
    /// This is the index of the next animation frame to show, kept in the range 0 to
    /// AnimationImages.Length minus one.
    /// </summary>
    private int spriteNumber;
    /// <summary>
    /// The index of the waypoint NextPoint will pick next. It always runs one ahead of the current
    /// TargetWay, and it passes the list count once the last point is reached.
    /// </summary>
    private int waypointNumber;
    /// <summary>
    /// The flags are set only by CheckStatus and are never both true. OnClick reads whatever the
    /// last hover left in them.
    /// </summary>
    private bool canSpeak;
    private bool canInvade;
    /// <summary>
    /// This keeps the inspector value of Faith from before any saved value is loaded, and it is
    /// passed to the dialogue as DialogueStandartFaith.
    /// </summary>
    private int standartFaith;
    /// <summary>
    /// Update does nothing while this is false. The coroutines, RepeatWay, NextPoint and
    /// OpenDialogueWindow each set it.
    /// </summary>
    public bool isMoving; // Будет ли двигаться NPC
    private bool faithChangeCounted;
    private bool faithUsedUpCounted;
    public AudioClip Talk;
    public AudioClip Invade;

    private void Start()
    {
        // This is copied before the PlayerPrefs lookup below, so it always holds the inspector
        // value and not the saved one.
        standartFaith = Faith;

        StartMoving(); // Стартуем наше движение
        // Until this coroutine finishes, isMoving is left as set in the inspector. The coroutine
        // then turns movement on after a delay.
        StartCoroutine(StartMovingTimer());
         // A first run for this character is detected by the missing key, so a saved faith of 0 is
         // kept. The key is built from the object name. Renaming the object
         // therefore starts it from the inspector value again, and two objects with the same name
         // share one record.
         if(!PlayerPrefs.HasKey(gameObject.name+"_faith")) // Проверяем, есть ли в памяти компьютера этого персонажа
        { 
        // The first run stores the inspector value so later RandomFaith saves overwrite a key that
        // already exists.
        PlayerPrefs.SetInt(gameObject.name+"_faith", Faith); 
        }
        else{          // Если есть, то подменяем значения на те, что там сохранены
        // The saved value replaces Faith but not standartFaith. A character whose faith was spent
        // in an earlier session therefore starts at or below zero and can be captured at once.
        Faith =  PlayerPrefs.GetInt(gameObject.name+"_faith");
        }
    }
    
    /// <summary>
    /// The NPC appears after a random wait. It restores the scale and collider together, because
    /// NextPoint and OnClick hide the NPC by zeroing both.
    /// </summary>
    IEnumerator StartMovingTimer() // Ожидание следующего перемещения 
    {
                // The int overload of Random.Range excludes the upper bound, so the wait is a
                // whole number of seconds from 1 to 29.
                yield return new WaitForSeconds(Random.Range(1,30)); // Ожидаем перемещение от 1-30 секунд
                transform.localScale = new Vector3(1,1,1); // Сразу показались
                GetComponent<CircleCollider2D>().enabled = true;
                isMoving = true; // И начали двигаться

    }

     /// <summary>
     /// The NPC reappears a random time after it finished its route. NextPoint starts this
     /// coroutine when the last waypoint is passed.
     /// </summary>
     IEnumerator StartMovingAgain() // Ожидание пути обратно
    {
                // The int overload gives whole seconds from 30 to 119.
                yield return new WaitForSeconds(Random.Range(30,120)); // Начинаем путь заново от 30-120 секунд
                RepeatWay();

    }
    /// <summary>
    /// This records the current position and time as the start of a leg. Update refreshes the same
    /// two fields each time a waypoint is reached.
    /// </summary>
    private void StartMoving()
    {
        startPosition = transform.position; // Даем текущее положение перса
        startTime = Time.timeSinceLevelLoad; // И время перемещения
    }
    // Логика перемещения NPC

    private void NextPoint()
    {
        // Both checks use the value from before the increment. A number at or past the count
        // leaves TargetWay unchanged. Example with 3 waypoints: OnEnable targets point 0 and sets
        // the number to 1, point 0 picks point 1 (number 2), point 1 picks point 2 (number 3), and
        // reaching point 2 finds 3 equal to the count and hides the NPC.
        if(waypointNumber < waypointsManager.waypoints.Count) // Перемещаем нашего NPC до последней путевой точки
            {
                 TargetWay = waypointsManager.waypoints[waypointNumber];
            }
        // This branch runs only once per route. The number moves past the count right after, so no
        // later call can match again until RepeatWay resets it.
        if(waypointNumber == waypointsManager.waypoints.Count) // После последней путевой точки 
            {
                // A zero scale hides the NPC, and disabling the collider stops hover and click
                // events while it is gone.
                transform.localScale = new Vector3(0,0,0); // Убираем NPC
                GetComponent<CircleCollider2D>().enabled = false;
                isMoving = false; // Заканчиваем движение
                StartCoroutine(StartMovingAgain()); // Ожидание пути обратно
            }
            waypointNumber ++;
    }    

    /// <summary>
    /// The method restarts the route. It makes the NPC visible and moving, snaps it onto waypoint
    /// 0, and resets the counter. NextPoint then targets point 0 and advances the number to 1.
    /// Because the NPC already sits on point 0, the next Update is within 50 units and moves the
    /// target on to point 1.
    /// </summary>
    public void RepeatWay() // Новый путь
        {
            transform.localScale = new Vector3(1,1,1); // Показываем NPC
            GetComponent<CircleCollider2D>().enabled = true;
            isMoving = true; // Начинаем движение
            // The snap happens before movement resumes, so the NPC never travels from where it
            // vanished back to the first point.
            transform.position = waypointsManager.waypoints[0].transform.position; // Ставим его на первую точку
            waypointNumber = 0;
            NextPoint();
        }
    /// <summary>
    /// The method advances the sprite animation by at most one frame per call, once more than 0.04
    /// seconds have built up. That is about 25 frames a second at most. The counter is reset to
    /// zero rather than reduced, so leftover time is dropped and frames never catch up after a long
    /// frame.
    /// </summary>
    private void Animation()
    {
        delay+= Time.deltaTime;
        if(delay > 0.04f)
        {
                    // Играем анимацию персонажа
                    ChildImage.GetComponent<Image>().sprite = AnimationImages[spriteNumber]; // Вытаскиваем картинку из массива наших картинок
                    spriteNumber ++;
                    // This wraps the index. With 4 images, index 3 is shown, becomes 4, and is
                    // reset to 0 for the next step.
                    if(spriteNumber > AnimationImages.Length-1)
                    {
                        spriteNumber = 0;
                    }
                    delay = 0;
        }
    } 

     /// <summary>
     /// OnEnable runs before Start, so the first target is set before the first Update can read it.
     /// </summary>
     void OnEnable()
    {
        // is there any Waypoints?
         if (waypointsManager.waypoints.Count > 0)
        {
            TargetWay = waypointsManager.waypoints[0];
        }
     // The counter moves past point 0 even when the list is empty, so the first NextPoint call
     // targets point 1.
     waypointNumber ++;
    
    }

    private void FixedUpdate()
    {
        // The volume follows the saved "sound" setting and is reapplied every physics step, so
        // changes to the setting take effect without a restart. PlayerPrefs.GetFloat returns 0
        // when the key is missing, which mutes the NPC.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("sound"); 
    }

    private void Update()
    {
        if(isMoving==true)
        {
            // The NPC always moves along its own up axis at 75 units per second. It reaches a
            // waypoint only by turning toward it, not by moving straight at it.
            transform.Translate(Vector3.up * 75 * Time.deltaTime); // Движение NPC

            var heading = TargetWay.transform.position - transform.position; // Поворот по путевым точкам
            // The Lerp weight is deltaTime times 0.02, so each frame the up axis turns only a
            // small fraction toward the heading. Assigning transform.up rotates the object to face
            // the result, which gives slow, wide turns.
            transform.up = Vector3.Lerp(transform.up,heading, Time.deltaTime * 0.02f);

            // The NPC counts a waypoint as reached within 50 units. That is needed because the
            // slow turning rarely lands it exactly on the point.
            if (Vector3.Distance(this.transform.position, TargetWay.position) <50)
            {
            startTime = Time.timeSinceLevelLoad; 
            startPosition = transform.position; 
            NextPoint();
            }
        
            // Animation plays only while the NPC is moving, so a paused or hidden NPC keeps its
            // last frame.
            Animation();
        }
    }

    /// <summary>
    /// The method decides what a hover or click may do, and exactly one of the two outcomes
    /// applies. With Faith at zero or more, the NPC can be talked to but not captured. With Faith
    /// below zero, only a capture is allowed.
    /// </summary>
    void CheckStatus()
    {
        if(Faith >=0) // Если вера не иссякла, то можно поговорить
        {
           
            // Characters 1 to 6 start unable to talk and are allowed only when the player's
            // current PlayerID is in their list. Every other CharacterID can always be talked to.
            // A capture changes PlayerID, so it also changes which of these NPCs the player can
            // reach.
            canSpeak=false;
            if(CharacterID == 1)
            {
                // Character 1 answers only the PlayerIDs listed here. Any other ID leaves canSpeak
                // false, so neither cursor is set and a click does nothing.
                if(Player.GetComponent<PlayerMovement>().PlayerID == 2 || Player.GetComponent<PlayerMovement>().PlayerID == 3 || Player.GetComponent<PlayerMovement>().PlayerID == 4 || Player.GetComponent<PlayerMovement>().PlayerID == 5 || Player.GetComponent<PlayerMovement>().PlayerID == 6 || Player.GetComponent<PlayerMovement>().PlayerID == 23 || Player.GetComponent<PlayerMovement>().PlayerID == 45 || Player.GetComponent<PlayerMovement>().PlayerID == 46 || Player.GetComponent<PlayerMovement>().PlayerID == 49 || Player.GetComponent<PlayerMovement>().PlayerID == 56 || Player.GetComponent<PlayerMovement>().PlayerID == 58 || Player.GetComponent<PlayerMovement>().PlayerID == 59 || Player.GetComponent<PlayerMovement>().PlayerID == 60)
                {
                    canSpeak=true;
                }
            }
            else if(CharacterID == 2)
            {
                if(Player.GetComponent<PlayerMovement>().PlayerID == 10 || Player.GetComponent<PlayerMovement>().PlayerID == 15 || Player.GetComponent<PlayerMovement>().PlayerID == 21 || Player.GetComponent<PlayerMovement>().PlayerID == 27)
                {
                    canSpeak=true;
                }
            }
            else if(CharacterID == 3)
            {
                if(Player.GetComponent<PlayerMovement>().PlayerID == 11 || Player.GetComponent<PlayerMovement>().PlayerID == 16 || Player.GetComponent<PlayerMovement>().PlayerID == 23 || Player.GetComponent<PlayerMovement>().PlayerID == 28 || Player.GetComponent<PlayerMovement>().PlayerID == 53 || Player.GetComponent<PlayerMovement>().PlayerID == 57)
                {
                    canSpeak=true;
                }
            }
            else if(CharacterID == 4)
            {
                if(Player.GetComponent<PlayerMovement>().PlayerID == 17 || Player.GetComponent<PlayerMovement>().PlayerID == 18 || Player.GetComponent<PlayerMovement>().PlayerID == 24 || Player.GetComponent<PlayerMovement>().PlayerID == 29 || Player.GetComponent<PlayerMovement>().PlayerID == 46 || Player.GetComponent<PlayerMovement>().PlayerID == 54)
                {
                    canSpeak=true;
                }
            }
            else if(CharacterID == 5)
            {
                if(Player.GetComponent<PlayerMovement>().PlayerID == 12 || Player.GetComponent<PlayerMovement>().PlayerID == 19 || Player.GetComponent<PlayerMovement>().PlayerID == 30 || Player.GetComponent<PlayerMovement>().PlayerID == 37 || Player.GetComponent<PlayerMovement>().PlayerID == 47 || Player.GetComponent<PlayerMovement>().PlayerID == 55)
                {
                    canSpeak=true;
                }
            }
            else if(CharacterID == 6)
            {
                if(Player.GetComponent<PlayerMovement>().PlayerID == 13 || Player.GetComponent<PlayerMovement>().PlayerID == 20 || Player.GetComponent<PlayerMovement>().PlayerID == 25 || Player.GetComponent<PlayerMovement>().PlayerID == 31 || Player.GetComponent<PlayerMovement>().PlayerID == 49 || Player.GetComponent<PlayerMovement>().PlayerID == 50)
                {
                    canSpeak=true;
                }
            }
            else
            {
                // Every CharacterID other than 1 to 6 can talk to any player.
                canSpeak=true;
            }
            canInvade=false;
        }
        else
        {
            // Иначе можно захватить
            canSpeak=false;
            // Faith below zero means it has been lowered past zero. Because the check above is
            // inclusive, a Faith of exactly 0 still counts as talkable.
            canInvade = true;
        }
    }
   
   /// <summary>
   /// This refreshes the flags on every hover. OnClick relies on them being set here first.
   /// </summary>
   void OnMouseEnter()
    {
        CheckStatus();
        // The cursor is not changed during an open dialogue, but CheckStatus above still updates
        // the flags.
        if(!GameObject.Find("KeyboardController").GetComponent<KeyboardController>().InDialogue)
        {
            if(canSpeak)
            {
                // When neither flag is set, as for an ID that character 1 to 6 refuses, the cursor
                // keeps whatever it showed before.
                Cursor.SetCursor(cursorTextureDialogue, cursorSpot, cursorMode);
            }
            else if(canInvade)
            {
                Cursor.SetCursor(cursorTextureInvade, cursorSpot, cursorMode);
            }
        }
    }
    void OnMouseExit()
    {
            // Leaving the NPC always restores the standard cursor, even if no special cursor was
            // set.
            Cursor.SetCursor(cursorTextureStandart, cursorSpot, cursorMode);
    }
   
   /// <summary>
   /// The method reads canSpeak and canInvade as the last OnMouseEnter left them, without calling
   /// CheckStatus again. Because CheckStatus keeps the two flags exclusive, at most one branch
   /// runs.
   /// </summary>
   public void OnClick()
    {
    if(canSpeak)
    {
        // The window is opened before the talk clip plays. Opening it also pauses this NPC by
        // clearing isMoving.
        OpenDialogueWindow();
        GetComponent<AudioSource>().clip = Talk;
        GetComponent<AudioSource>().Play();
    }
    if(canInvade)
    {
        // The capture counter is saved to PlayerPrefs right away under "possessed". The
        // ten-capture achievement is checked each time the counter is at 10 or more.
        Player.GetComponent<PlayerMovement>().possessedChars ++; // за 10 захваченных возможностей
        PlayerPrefs.SetInt("possessed", Player.GetComponent<PlayerMovement>().possessedChars);
        if(Player.GetComponent<PlayerMovement>().possessedChars >=10)
        {
            GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_8");
        }
        // This unlock is requested on every capture, not only the first.
        GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_0"); // Первое достижение за захваты!
        GetComponent<AudioSource>().clip = Invade;
        GetComponent<AudioSource>().Play();
        // The player takes the NPC's place, its current animation frame and its ID. The NPC is
        // then hidden the same way NextPoint hides it.
        Player.transform.position = transform.position;
        // Only the frame showing at the moment of capture is copied, not the animation array.
        Player.GetComponent<Image>().sprite = ChildImage.GetComponent<Image>().sprite; 
        Player.GetComponent<Image>().color = new Color32(255,255,255,255); // снять затемнение
        Player.GetComponent<PlayerMovement>().PlayerID = CharacterID;
        transform.localScale = new Vector3(0,0,0); 
        GetComponent<CircleCollider2D>().enabled = false;
        // Capturing character 1 ends the game. It shows the win screen from PlayerMovement,
        // unlocks the win achievement and stores "Win" as 1.
        if(CharacterID == 1) // Если захватил Архиепископа - выиграл
        {
            Player.GetComponent<PlayerMovement>().WinScreen.SetActive(true); // Показать выигрышное окно
            GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_9"); // Достижение выиграл!
            PlayerPrefs.SetInt("Win", 1);
        }
        // IDs 2 to 6 share one achievement.
        if(CharacterID == 2 || CharacterID == 3 || CharacterID == 4 || CharacterID == 5 || CharacterID == 6)
        {
            GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_4"); // Достижение за сан!
        }
         // IDs 45 and up share one achievement. These are the IDs that OpenDialogueWindow gives a
         // rich citizen portrait.
         if(CharacterID >= 45)
        {
            GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_5"); // Достижение за захват богатого человека!
        }
    }
    }

    /// <summary>
    /// The method lowers Faith by a random amount, saves the result under the same per-name key
    /// that Start reads, and flashes the loss on FaithText. It also updates the player's
    /// achievement counters and sends the new Faith to the open dialogue window. Example: Faith 30
    /// and a cost of 40 leave -10. That counts as used up here, and the next hover offers capture.
    /// </summary>
    public void RandomFaith()
    {
           int FaithCost = Random.Range(5, 50); // От 5 до 49 единиц веры отнимается
           // The label is a minus sign, the cost, a space and the localized word for the "faith"
           // key.
           FaithText.GetComponent<Text>().text = "-"+FaithCost + " " +LocalizeSpace.Localizator.Instance.GetWord("faith");
           Faith -= FaithCost;
           PlayerPrefs.SetInt(gameObject.name+"_faith", Faith);
           StartCoroutine(reduceFaithAnimation());
           // faithChangeCounted and faithUsedUpCounted live only in this instance and are never
           // saved. Each character adds at most one to each counter per instance.
           if(!faithChangeCounted)
           {
           Player.GetComponent<PlayerMovement>().ChangedFaith ++; // Если меняем всех
           faithChangeCounted = true;
           }
           // The achievement check runs on every call once the counter reaches 5, so the unlock
           // can be requested many times.
           if(Player.GetComponent<PlayerMovement>().ChangedFaith >=5)
           {
            GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_1"); // Достижение Леший
           }

           // This uses at or below zero, while CheckStatus allows capture only below zero. Faith
           // of exactly 0 therefore counts here as used up but can still only be talked to.
           if(Faith <=0 && !faithUsedUpCounted)
           {
             Player.GetComponent<PlayerMovement>().FullChangedFaith ++; // Если меняем всех
             faithUsedUpCounted = true;
           }     

            if(Player.GetComponent<PlayerMovement>().FullChangedFaith >=5)
           {
             GameObject.Find("SteamManager").GetComponent<SteamAchievement>().UnlockAchievement("NEW_ACHIEVEMENT_1_2"); // Достижение Кукловод
           }  

          // This refreshes the open dialogue with the lowered value. DialogueStandartFaith is left
          // as OpenDialogueWindow set it.
          Dialogue.GetComponent<DialogueWindowController>().DialogueFaith = Faith;
    }

    /// <summary>
    /// The method flashes the faith label. After a 0.1 second pause it tweens FaithText to full
    /// size over 0.1 seconds, holds it for 2 seconds, then tweens it back to zero.
    /// </summary>
    IEnumerator reduceFaithAnimation()
    {
        yield return new WaitForSeconds(0.1f);
        LeanTween.scale(FaithText,new Vector3(1,1,1),0.1f); 
        yield return new WaitForSeconds(2f);
        LeanTween.scale(FaithText,new Vector3(0,0,0),0.1f); // Показываем сообщение и скрываем через 2 секунды
    }
    
    /// <summary>
    /// The method switches the game into dialogue mode, pauses this NPC and fills the shared window
    /// with this character's data. UpdateDialogue runs before the switch below sets the portrait
    /// and name.
    /// </summary>
    void OpenDialogueWindow()
    {
        // Открываем диалоговое окно с персонажем
        GameObject.Find("KeyboardController").GetComponent<KeyboardController>().InDialogue = true;
          // Setting InDialogue is what stops OnMouseEnter from changing the cursor while the
          // window is open.
          GameObject.Find("KeyboardController").GetComponent<KeyboardController>().InGame = false;
        isMoving = false; // ставим его на паузу!
        Dialogue.transform.localScale = new Vector3(1,1,1);
        Dialogue.GetComponent<DialogueWindowController>().FirstSeen = true;
        // Each opening starts at dialogue level 1 with FirstSeen set and an empty reaction text,
        // whatever state an earlier dialogue left behind.
        Dialogue.GetComponent<DialogueWindowController>().DialogueLevel = 1;
        Dialogue.GetComponent<DialogueWindowController>().DialogueID = CharacterID;
        Dialogue.GetComponent<DialogueWindowController>().DialogueFaith = Faith;
        Dialogue.GetComponent<DialogueWindowController>().DialogueStandartFaith = standartFaith;
        Dialogue.GetComponent<DialogueWindowController>().PersonReaction.text = string.Empty;
        Dialogue.GetComponent<DialogueWindowController>().UpdateDialogue();
        
        // Each ID loads a portrait by category from Resources and the localized name under the key
        // "Name" plus the ID. The categories are: ID 1 episcope, 2 to 6 pastor, 7 to 13 monk_male,
        // 14 to 20 monk_female, 21 to 32 usual_citizen_male, 33 to 44 usual_citizen_female, 45 to
        // 52 rich_citizen_male and 53 to 60 rich_citizen_female. An ID outside 1 to 60 leaves the
        // previous portrait and name in place.
        switch(CharacterID)
        {
            case 1:
            // Only character 1 uses the episcope portrait, and only that character's capture
            // triggers the win branch in OnClick.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("episcope");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name1");
            break;
            case 2:
            // IDs 2 to 6 share the pastor portrait and differ only in the name key. These are also
            // the IDs with restricted talk lists in CheckStatus.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("pastor");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name2");
            break;
            case 3:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("pastor");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name3");
            break;
            case 4:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("pastor");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name4");
            break;
            case 5:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("pastor");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name5");
            break;
            case 6:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("pastor");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name6");
            break;
            case 7: 
            // IDs 7 to 13 share the monk_male portrait.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name7");
            break;
            case 8: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name8");
            break;
            case 9: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name9");
            break;
            case 10:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name10");
            break;
            case 11:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name11");
            break;
            case 12:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name12");
            break;
            case 13: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name13");
            break;
            case 14: 
            // IDs 14 to 20 share the monk_female portrait.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name14");
            break;
            case 15: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name15");
            break;
            case 16:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name16");
            break;
            case 17:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name17");
            break;
            case 18:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name18");
            break;
            case 19:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name19");
            break;
            case 20:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("monk_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name20");
            break;
            case 21: 
            // IDs 21 to 32 share the usual_citizen_male portrait.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name21");
            break;
            case 22: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name22");
            break;
            case 23: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name23");
            break;
            case 24:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name24");
            break;
            case 25:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name25");
            break;
            case 26: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name26");
            break;
            case 27:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name27");
            break;
            case 28:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name28");
            break;
            case 29:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name29");
            break;
            case 30:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name30");
            break;
            case 31: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name31");
            break;
            case 32: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name32");
            break;
            case 33: 
            // IDs 33 to 44 share the usual_citizen_female portrait.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name33");
            break;
            case 34: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name34");
            break;
            case 35: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name35");
            break;
            case 36:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name36");
            break;
            case 37:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name37");
            break;
            case 38:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name38");
            break;
            case 39: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name39");
            break;
            case 40: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name40");
            break;
            case 41:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name41");
            break;
            case 42:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name42");
            break;
            case 43:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name43");
            break;
            case 44: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("usual_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name44");
            break;
            case 45: 
            // IDs 45 to 52 share the rich_citizen_male portrait. From this ID on, a capture
            // unlocks the rich-person achievement in OnClick.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name45");
            break;
            case 46:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name46");
            break;
            case 47:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name47");
            break;
            case 48:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name48");
            break;
            case 49:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name49");
            break;
            case 50:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name50");
            break;
            case 51:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name51");
            break;
            case 52: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_male");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name52");
            break;
            case 53: 
            // IDs 53 to 60 share the rich_citizen_female portrait.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name53");
            break;
            case 54: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name54");
            break;
            case 55:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name55");
            break;
            case 56: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name56");
            break;
            case 57: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name57");
            break;
            case 58:
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name58");
            break;
            case 59: 
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name59");
            break;
            case 60:
            // ID 60 is also the default CharacterID, so an NPC whose ID was never changed in the
            // inspector shows this portrait and name.
            Dialogue.GetComponent<DialogueWindowController>().PersonImage.sprite = Resources.Load<Sprite>("rich_citizen_female");
            Dialogue.GetComponent<DialogueWindowController>().PersonName.text = LocalizeSpace.Localizator.Instance.GetWord("Name60");
            break;
        }
      
    }
}
