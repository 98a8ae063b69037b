/*
 * Marks this star as candy on Awake and enables its Animator when it becomes visible; energyRange
 * holds ascending values, and getStartEnergyRange returns the first.
 */
using UnityEngine;

public class BonBon : GameStar {
    public static int[] energyRange = { 50, 100, 200, 400, 800, 1000, 1500 };

    private Animator ani;

    void Awake() {
        isCandy_b = true;
        ani = gameObject.GetComponent<Animator>();
    }

    public static int getStartEnergyRange() {

        return energyRange[0];
    }
    void OnBecameVisible() {
        if(ani != null) {
            ani.enabled = true;
        }
    }

    void OnBecameInvisible() {
        if(ani != null) {
            ani.enabled = true;
        }
    }
}
