/*
 * Awards BonusPoints once when every child collectible has been deactivated, checked each frame
 * while the player is still left of the rightmost child.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RGBCollectibleHolderBrain : MonoBehaviour {
    public int BonusPoints;

    private bool Collected {
        get; set;
    }

    private List<GameObject> Collectibles {
        get; set;
    }

    private float MaxCollectibleX {
        get; set;
    }

    void Start() {
        Collected = false;
        Collectibles = new List<GameObject>();
        for (int i = 0; i < transform.childCount; i++) {
            Collectibles.Add(transform.GetChild(i).gameObject);
        }

        // Max needs at least one child; with none, LINQ throws here.
        MaxCollectibleX = Collectibles.Max(it => it.transform.position.x);
    }

    void Update() {
        if (!Collected) {
            if (GameSession.Player.transform.position.x < MaxCollectibleX) {
                int count = Collectibles.Where(it => !it.activeSelf).Count();
                // The inactive count is compared with the live child count, so three children all
                // inactive gives 3 == 3 and pays the bonus.
                if (count == transform.childCount) {
                    Collected = true;
                    GameSession.StageScore += BonusPoints;
                }
            }
        }
    }

    /// <summary>
    /// Clearing Collected lets the bonus be paid again.
    /// </summary>
    public void Reset() {
        Collected = false;
    }
}
