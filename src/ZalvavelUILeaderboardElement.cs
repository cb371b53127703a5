/*
 * Holds the rank, name and score labels for one leaderboard row.
 */
using UnityEngine;

public class ZalvavelUILeaderboardElement : MonoBehaviour {

    public UILabel rank;
    public UILabel userName;
    public UILabel score;

}
