using UnityEngine;

/// <summary>
/// The player: the character it occupies now and its counters of captures and changed faith.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public int PlayerID; // CharacterID последнего захваченного персонажа
    public int possessedChars;
    public int ChangedFaith;
    public int FullChangedFaith;
    public GameObject WinScreen;
}
