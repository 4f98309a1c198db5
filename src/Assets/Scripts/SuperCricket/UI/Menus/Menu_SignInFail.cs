/*
 * Sign-in failure screen: shows the first parameter's text as the error, then reruns sign-in setup
 * with going back as its callback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Menu_SignInFail : MenuGroup
{
    public TextMeshProUGUI errorDescription;

    public override void Open
        (params object[] parameters)
    {
        base.Open
            (parameters);

        if (parameters.Length > 0)
        {
            errorDescription.text = parameters[0]
                .ToString
                    ();
        }

        
        MPCenter.Instance.Setup(MenuSystemController.Instance.GoBack);
    }
}
