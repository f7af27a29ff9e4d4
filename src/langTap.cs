/*
 * Applies the language number lang_no through langManager when a click or touch is released on
 * this object.
 */
using UnityEngine;

public class langTap : MonoBehaviour
{
    public int lang_no;

    private void Start()
    {
    }

    private void OnMouseDown()
    {
    }

    private void OnMouseUp()
    {
        langManager._instance.setLanguage(lang_no);
    }
}
