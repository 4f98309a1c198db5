/*
 * Keeps a two-choice dialog: TriggerPopup sets the message and both button labels, replaces each
 * button's listener and opens the first child panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPopup : MonoBehaviour {

    public Button[] buttons;
    public Text textField;
    public static UIPopup Instance;

    void Awake()
    {
        // The first instance to wake becomes Instance, and later ones do not replace it.
        if(Instance == null)
        {
            Instance = this;
        }
    }


    public void TriggerPopup(string text, string option1, string option2, UnityAction option1Action, UnityAction option2Action)
    {
        textField.text = text;

        // Each button needs a Text component on its first child.
        buttons[0].transform.GetChild(0).GetComponent<Text>().text = option1;
        buttons[1].transform.GetChild(0).GetComponent<Text>().text = option2;


        buttons[0].onClick.RemoveAllListeners();
        buttons[1].onClick.RemoveAllListeners();
        buttons[0].onClick.AddListener(option1Action);
        buttons[1].onClick.AddListener(option2Action);

        transform.GetChild(0).gameObject.SetActive(true);
    }
}
