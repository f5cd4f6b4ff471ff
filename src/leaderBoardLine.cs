/*
 * Holds the UI label and texture references for one leaderboard row.
 */
using UnityEngine;

public class leaderBoardLine : MonoBehaviour 
{
	public UILabel rank;
	public UILabel playerId;
	public UILabel score;
	public UITexture avatar;
}
