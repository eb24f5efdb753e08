/*
 * Start screen window: Init sets two button labels to localized uppercase text, Show and Hide only
 * switch the object's active state, and OnClose does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowStartController : IWindow
{
    public override void Init()
    {
        SFun.getChildGameObject(gameObject, "button_start_text").GetComponent<Text>().text =  Localizator.s("button_start").ToUpper();

        SFun.getChildGameObject(gameObject, "button_more_text").GetComponent<Text>().text =  Localizator.s("button_more").ToUpper();
    }

    public override void Show()
    {
        gameObject.SetActive(true);
    }
    public override void Hide()
    {
        gameObject.SetActive(false);
    }
    public override void OnClose()
    {
    }
}
