using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Card pickup dropped by a destroyed target; the drone collects it by flying into it.
/// </summary>
public class AddCard : MonoBehaviour
{
    KeyValuePair<int, int> card;

    public void Init(KeyValuePair<int, int> card)
    {
        this.card = card;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Constants.DRONE_LAYER)
        {
            CardsWindow.SaveCard(card);
            CardsList.NewCard = true;
            Destroy(gameObject);
        }
    }
}
