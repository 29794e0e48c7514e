using UnityEngine;

/// <summary>
/// On coins, vehicles and zombies: playerHit turns true once the object's bounds meet the player's
/// car. In BONUS2 the car it meets is tagged PLAYERHIT; in BONUS3 a killer zombie kills the player
/// and any other zombie is killed.
/// </summary>
public class CollisionScript : MonoBehaviour
{
	public bool playerHit = false;
	GameLogic gameLogic;

	void Start()
	{
		gameLogic = FindObjectOfType<GameLogic>();
	}

	void Update()
	{
		GameObject car = gameLogic.player_modelObj.model;
		// Each object counts once, and the player's own car never meets itself.
		if(playerHit || !car || car == gameObject)return;
		if(!renderer.bounds.Intersects(car.renderer.bounds))return;
		playerHit = true;
		if(gameLogic.gameType == GAMETYPE.BONUS2)
		{
			tag = "PLAYERHIT";
		}
		else
		if(gameLogic.gameType == GAMETYPE.BONUS3)
		{
			if(tag == "KILLERZOMBIE")gameLogic.zombieKilledPlayer = true;
			else gameLogic.playerKilledZombie = true;
		}
	}
}
