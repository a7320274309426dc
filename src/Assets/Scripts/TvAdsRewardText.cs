/*
 * Shows a reward of 100 times the coin multiplier whenever enabled.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class TvAdsRewardText : MonoBehaviour
{
    TextMesh txt;

    void Awake()
    {
        txt = GetComponent<TextMesh>();
    }

    void OnEnable()
    {
        txt.text = 100 * Player.coin_multiplier + "";
    }
}
