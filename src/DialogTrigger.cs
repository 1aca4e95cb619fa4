using UnityEngine;
using UnityEngine.UI;
public class DialogTrigger : MonoBehaviour {
    public GameObject DialogWindow;                                                                           //Obsahuje dialogWindow

    [TextArea(3,10)]                                                                                         //Prida text areu v unity
    public string[] dialogText;
    public string[] names;
    public Sprite[] avatars;

    bool open = false;                                                                                         //Bude otacat dialogy
    float curTime;                                                                                               //Bude obsahovat hodnotu pro curTime

    int curDia = 0;                                                                                             //Obsahuje pozici pro multiple dialogy

    /// <summary>
    /// curStr already holds the first character from Start, which is why index starts at 1.
    /// </summary>
    string curStr = string.Empty;
    int index = 1;

    public float time = 0.05f;                                                                                       //Kdy se prida dalsi content na obrazovku
    public int letters = 90;                                                                                         //Kolik znaku muze DialogTrigger obsahovat
	
	void Start () {
        curTime = time;                                                                                               //curTime je vysledna hodnota delka do doby publikovani dalsiho contentu
        // Throws in Start if dialogText is empty or its first entry is an empty string.
        curStr += dialogText[curDia][0];
    }
	
	void Update () {
		if(open == true)
        {
            curTime -= Time.deltaTime;                                                         //delta time == update
        }
        
        // A press after the whole line is typed closes the window and moves to the next line,
        // which shows on the next trigger entry.
        if (Input.GetButtonDown("Submit") && open && index == dialogText[curDia].Length)
        {
            DialogWindow.SetActive(false);
            open = false;
            // index goes back to 0 here, not 1, because curStr is also cleared.
            index = 0;
            curStr = string.Empty;
            
            // On the last line curDia stays put, so a later entry replays that line.
            if (curDia < dialogText.Length -1)
            {
                curDia++;
            }
            
        }
        else if (Input.GetButtonDown("Submit") && open && dialogText[curDia].Length > letters && curStr.Length >= letters)
        {
            curStr = string.Empty;
        }
        else if (Input.GetButtonDown("Submit") && open && dialogText[curDia].Length > letters && curStr.Length < letters)
        {
            // Fills the rest of the page at once, cut short at the line's end; with letters 90,
            // 30 shown and index 40 on a 100-char line, count is 60, giving index 100.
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

        // Types one character each time interval while the page has room and the line is
        // unfinished.
        if (open && curTime <=0 && index < dialogText[curDia].Length && curStr.Length < letters )
        {
            curTime = time;
            curStr += dialogText[curDia][index++];
            DialogWindow.GetComponentInChildren<Text>().text = curStr;        
        }

       
    }

    /// <summary>
    /// Re-entering while open does nothing; avatars and names must have at least as many entries as
    /// dialogText.
    /// </summary>
    void OnTriggerEnter2D()
    {
        if (open)
        {
            return;
        }
        DialogWindow.SetActive(true);
        open = true;
        // Index 1 skips the first Image or Text found, which is taken to be the window itself or
        // its body text.
        DialogWindow.GetComponentsInChildren<Image>()[1].sprite = avatars[curDia];
        DialogWindow.GetComponentsInChildren<Text>()[1].text = names[curDia];
       
     }
}
