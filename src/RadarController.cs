/*
 * Draws a top-down radar that places icons for friendly, enemy and card targets around the drone.
 * AddTarget clones the matching icon template under the radar and files the target in one of three
 * lists. Every 0.1 seconds, UpdateAll turns each target's ground-plane offset from the drone into
 * radar coordinates relative to the drone's heading. It also hides icons whose target is gone and
 * plays a sound when an enemy enters the forward half within range. Start must measure the radar
 * rectangle first, since radius and aspect come from it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Dordevel;

public class RadarController : MonoBehaviour
{
    private class Target
    {
        public Transform trans;
        public RectTransform icon;
        /// <summary>
        /// Whether the enemy was in the forward, in-range zone on the last update; keeps the radar
        /// sound to one play per entry.
        /// </summary>
        public bool inView = false;

        /// <summary>
        /// Clones tpl, activates the copy and parents it under the radar, so the templates
        /// themselves can stay inactive.
        /// </summary>
        public Target(Transform parent, Transform tr, GameObject tpl)
        {
            trans = tr;
            GameObject gameObject = Instantiate(tpl);
            gameObject.SetActive(true);
            gameObject.transform.SetParent(parent);
            icon = gameObject.GetComponent<RectTransform>();
        }
    }

    List<Target> friends = new List<Target>();
    List<Target> enemies = new List<Target>();
    List<Target> cards = new List<Target>();

    Vector2 center;
    float radius;
    float aspect;

    Vector2 dronePos = Vector2.zero;

    /// <summary>
    /// Дистанция, дальше которой цели будут на границе радара
    /// </summary>
    [Tooltip("Дистанция, дальше которой цели будут на границе радара")]
    public float borderDistance = 200;

    public GameObject enemyPoint;
    public GameObject friendPoint;
    public GameObject cardPoint;
    public GameObject autotargetPoint;

    void Start()
    {
        center = GetComponent<RectTransform>().anchoredPosition;
        // Icons stay within 90% of half the width: a 200-wide radar gives radius 90.
        radius = GetComponent<RectTransform>().rect.width/2f*0.9f;
        // Width over height. UpdateAll divides y by it, so a 200 by 100 radar halves vertical
        // offsets.
        aspect = GetComponent<RectTransform>().rect.width/GetComponent<RectTransform>().rect.height;

        CancelInvoke();
        InvokeRepeating("UpdateAll", 0, 0.1f);
    }

    void UpdateAll()
    {
        // Nothing moves while there is no drone.
        if (WorldManager.instance.GetDrone() != null)
        {
            Vector3 p = WorldManager.instance.GetDrone().GetPosition();
            // Only x and z are used, so height differences do not affect the radar.
            dronePos = new Vector2(p.x, p.z);
            Vector2 droneForward = new Vector2(WorldManager.instance.GetDrone().GetForward().x,
                WorldManager.instance.GetDrone().GetForward().z);

            for (int i = 0; i < friends.Count; i++)
            {
                if (friends[i].trans != null)
                {
                    Vector2 toObj = new Vector2(friends[i].trans.position.x, friends[i].trans.position.z) - dronePos;
                    // Angle in degrees between the target's bearing and the drone's heading, so
                    // positions are relative to where the drone faces.
                    float ang = (Mathf.Atan2(toObj.y, toObj.x) - Mathf.Atan2(droneForward.y, droneForward.x))*Mathf.Rad2Deg;
                    // Distance is scaled by borderDistance and clamped at 1. With borderDistance
                    // 200, a target 100 away sits at half the radius and one 300 away sits on the
                    // edge.
                    Vector2 res = Vector2Extension.Rotate(Vector2.up, ang) * radius * Mathf.Min(1, toObj.magnitude/borderDistance);
                    friends[i].icon.anchoredPosition = new Vector2(res.x, res.y/aspect);
                }
                else
                {
                    // A missing target only hides its icon; the entry stays in the list and is
                    // checked again each update.
                    friends[i].icon.gameObject.SetActive(false);
                }
            }

            foreach (var t in enemies)
            {
                if (t.trans != null)
                {
                    Vector2 toObj = new Vector2(t.trans.position.x, t.trans.position.z) - dronePos;
                    float ang = (Mathf.Atan2(toObj.y, toObj.x) - Mathf.Atan2(droneForward.y, droneForward.x))*Mathf.Rad2Deg;
                    var dist = toObj.magnitude/borderDistance;
                    Vector2 res = Vector2Extension.Rotate(Vector2.up, ang) * radius * Mathf.Min(1, dist);
                    t.icon.anchoredPosition = new Vector2(res.x, res.y/aspect);

                    // Forward half of the radar and inside borderDistance. The sound plays on
                    // entry only, and leaving resets inView so re-entry plays it again.
                    if (res.y > 0 && dist < 1)
                    {
                        if (!t.inView)
                        {
                            SoundManager.Play("target_radar", false, true);
                            t.inView = true;
                        }
                    }
                    else
                    {
                        t.inView = false;
                    }
                }
                else
                {
                    t.icon.gameObject.SetActive(false);
                }
            }

            for (int i = 0; i < cards.Count; i++)
            {
                if (cards[i].trans != null)
                {
                    Vector2 toObj = new Vector2(cards[i].trans.position.x, cards[i].trans.position.z) - dronePos;
                    float ang = (Mathf.Atan2(toObj.y, toObj.x) - Mathf.Atan2(droneForward.y, droneForward.x))*Mathf.Rad2Deg;
                    Vector2 res = Vector2Extension.Rotate(Vector2.up, ang) * radius * Mathf.Min(1, toObj.magnitude/borderDistance);
                    cards[i].icon.anchoredPosition = new Vector2(res.x, res.y/aspect);
                }
                else
                {
                    cards[i].icon.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// isEnemy takes precedence over isCard, and autotarget only picks the template for enemies.
    /// Anything that is neither an enemy nor a card becomes a friend.
    /// </summary>
    public void AddTarget(Transform t, bool isEnemy = false, bool isCard = false, bool autotarget = false)
    {
        if (isEnemy)
        {
            if (autotarget)
            {
                enemies.Add(new Target(transform, t, autotargetPoint));
            }
            else
            {
                enemies.Add(new Target(transform, t, enemyPoint));
            }
        }
        else if(isCard)
        {
            cards.Add(new Target(transform, t, cardPoint));
        }
        else
        {
            friends.Add(new Target(transform, t, friendPoint));
        }
    }
}
