/*
 * Keeps one list of weapon slots. On start it gathers each child of FieldsParent that has a field
 * component and gives the first ones weapon indexes in order. Slots beyond the number of weapon
 * enum names are hidden. The static Refresh lets other code redraw the ammo counts through the
 * most recently started panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class HungarInventoryPanel : MonoBehaviour
{
    public Transform FieldsParent;
    public Color NormalColor;
    public Color WarningColor;
    public Sprite[] WeaponIcons;

    List<HungarInventoryField> _fields;

    static HungarInventoryPanel _instance;

    void Start ()
    {
        _instance = this;
        // Find fields
        _fields = new List<HungarInventoryField>();

        for (int i = 0; i < FieldsParent.childCount; i++)
        {
            HungarInventoryField field = FieldsParent.GetChild(i).GetComponent<HungarInventoryField>();
            if (field != null)
            {
                _fields.Add(field);
            }
        }

        Show();
    }

    public void Show()
    {
        for (int i = 0; i < _fields.Count; i++)
        {
            // Example: with 3 weapon names and 5 fields, fields 0 to 2 show weapons 0 to 2 and
            // fields 3 and 4 are hidden.
            if (i < System.Enum.GetNames(typeof(Constants.Weapons)).Length)
            {
                _fields[i].Show(this, i);
                _fields[i].gameObject.SetActive(true);
            }
            else
            {
                _fields[i].gameObject.SetActive(false);
            }
        }
    }

    public static void Refresh()
    {
        if (_instance != null)
        {
            foreach (var field in _instance._fields)
                field.Refresh();
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }

    
}
