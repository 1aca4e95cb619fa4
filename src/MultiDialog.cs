/*
 * Runs a one-time, multi-part dialog for the player: entering the trigger opens the window with
 * the first speaker, and Update types the current part one letter at a time. LeftControl clears a
 * full page, fills a partial page at once, advances to the next part with its own avatar and name,
 * or closes after the last part. dialogText, names and avatars share the curDia index, so they
 * must line up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiDialog : MonoBehaviour {

    public GameObject DialogWindow;                                                                           //Obsahuje dialogWindow

    [TextArea(3, 10)]                                                                                         //Prida text areu v unity
    public string[] dialogText;
    public string[] names;
    public Sprite[] avatars;

    bool open = false;                                                                                         //Bude otacat dialogy
    float curTime;                                                                                               //Bude obsahovat hodnotu pro curTime

    int curDia = 0;                                                                                             //Obsahuje pozici pro multiple dialogy
    /// <summary>
    /// Set on first entry and never cleared, so the dialog opens only once.
    /// </summary>
    bool used = false;                                                                                          //Tohle bude very important

    string curStr = string.Empty;
    /// <summary>
    /// Starts at 1 because Start already put the first character into curStr.
    /// </summary>
    int index = 1;

    public float time = 0.3f;                                                                                       //Kdy se prida dalsi content na obrazovku
    public int letters = 90;                                                                                         //Kolik znaku muze DialogTrigger obsahovat

    void Start()
    {
        curTime = time;                                                                                               //curTime je vysledna hodnota delka do doby publikovani dalsiho contentu
        curStr += dialogText[curDia][0];
    }

    void Update()
    {
        // Nothing counts down or reacts to keys until the window is open.
        if (!open) return;
        if (open == true)
        {
            curTime -= Time.deltaTime;                                                         //delta time == update
        }

        // The branches are checked in order, so only one runs per press: end of last part, end of
        // an earlier part, full page, partial page.
        if (Input.GetKeyDown(KeyCode.LeftControl) && open && index == dialogText[curDia].Length && curDia == dialogText.Length - 1)
        {
            DialogWindow.SetActive(false);
            index = 0;
            open = false;
            curStr = string.Empty;
            curDia = 0;
            DialogWindow.GetComponentInChildren<Text>().text = string.Empty;
        }
        else if(Input.GetKeyDown(KeyCode.LeftControl) && open && index == dialogText[curDia].Length && curDia < dialogText.Length - 1)
        {
            curDia++;
            index = 0;
            curStr = string.Empty;
            // Speaker visuals go to the second Image and the second Text found under the window.
            DialogWindow.GetComponentsInChildren<Image>()[1].sprite = avatars[curDia];
            DialogWindow.GetComponentsInChildren<Text>()[1].text = names[curDia];
        }
        else if (Input.GetKeyDown(KeyCode.LeftControl) && open && dialogText[curDia].Length > letters && curStr.Length >= letters)
        {
            // Typing then continues on an empty page from the same index.
            curStr = string.Empty;
        }
        else if (Input.GetKeyDown(KeyCode.LeftControl) && open && dialogText[curDia].Length > letters && curStr.Length < letters)
        {
            // Example: letters 90, 50 shown, index 150 on a 170-char line gives count 40; 190
            // exceeds 170, so only 20 characters are added and index ends at 170.
            int count = letters - curStr.Length;
            if (index + count <= dialogText[curDia].Length)
            {
                curStr += dialogText[curDia].Substring(index, count);
            }
            else if (index + count > dialogText[curDia].Length)
            {
                curStr += dialogText[curDia].Substring(index, dialogText[curDia].Length - index);
                count = dialogText[curDia].Length - index;
            }

            index += count;


            DialogWindow.GetComponentInChildren<Text>().text = curStr;
        }

        // Adds one letter every time seconds, stopping at a full page or at the end of the line.
        if (open && curTime <= 0 && index < dialogText[curDia].Length && curStr.Length < letters)
        {
            curTime = time;
            curStr += dialogText[curDia][index++];
            DialogWindow.GetComponentInChildren<Text>().text = curStr;
        }


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag != "Player") return;
        if (open || used)
        {
            return;
        }

        used = true;
        DialogWindow.SetActive(true);
        open = true;
        DialogWindow.GetComponentsInChildren<Image>()[1].sprite = avatars[curDia];
        DialogWindow.GetComponentsInChildren<Text>()[1].text = names[curDia];

    }
}
