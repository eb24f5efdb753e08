/*
 * Shows one upgrade progress row: the first num points are lit, the buy button sits on the next
 * unlit point, and the price label takes one of two local positions.
 */
using UnityEngine;

public class HungarInnerLine : MonoBehaviour
{
    public GameObject[] CompletePoints;
    public GameObject BuyButton;
    public GameObject BuyPrice;

    public void SetComplete(int num, bool isPremium)
    {
        for (int i = 0; i < CompletePoints.Length; i++)
        {
            CompletePoints[i].gameObject.SetActive(num > i);
        }
        if (num < CompletePoints.Length)
        {
            BuyButton.transform.position = CompletePoints[num].transform.position;
        }

        Vector3 v;
        // Example: with 5 points and num 4 the label goes to x -74, or to -34 when the price is
        // premium; any other num gives 94 or 134.
        if (num == CompletePoints.Length - 1)
            v = new Vector3(-74f, -23.7f, 0f);
        else
            v = new Vector3(94f, -23.7f, 0f);

        if (isPremium)
            v.x = v.x + 40f;

        BuyPrice.transform.localPosition = v;
    }
}
