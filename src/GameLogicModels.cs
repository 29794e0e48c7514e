/*
 * Instantiates every model the game places and checks candidate spots before placing them. Road
 * tiles go into mapData cells under gameMap, the car under player and lineup cars under
 * vehicleLineup. Spawned obstacles, people, scenery, props and bonuses go under obstacles and into
 * their list. The isNew*PosOk checks move the chosen template to the candidate pose, stretch its
 * bounds and test them against the matching list, so a new spawn keeps a gap from what is already
 * there.
 */
using System.Collections.Generic;
using UnityEngine;

/*
 * GameLogic methods for creating models
 */ 
public partial class GameLogic : MonoBehaviour {

	#region Create Model3D
	
	void CreateTileModel3D(GameObject model, Vector2 mapPos, Vector3 pos, Vector3 rot)
	{
		// The tile is created at the origin, then parented and given its local rotation and
		// position. The cell's previous model must already have been destroyed, because the
		// reference is overwritten.
		mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model = Instantiate(model, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
		mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model.transform.parent = gameMap.transform;
		mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model.transform.localEulerAngles = rot;
		mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model.transform.localPosition = pos;
		mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model.layer = 0;
		
		// A tile with a Game3DText child shows the stage number only while showStage is set.
		Transform t = mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model.transform.Find("Game3DText");
		if(t != null)
		{
			if(showStage == 0)
			{
				t.gameObject.SetActive(false);
			}
			else
			{
				t.gameObject.SetActive(true);
				t.gameObject.GetComponent<TextMesh>().text = smartLanguages.getText("ZiggyRoad.Stage") + showStage.ToString();
			}
		}
	}
	
	void CreateRow(int mapRow, float zPos)
	{
		#region Junctions
		if(junction > 0)
		{
			// The junction tile goes into column 0 only on the first junction row, while junction
			// is still 8.
			if(junction == JUNCTION_BOTH)
			{
				CreateTileModel3D(gameModels.road_junction, new Vector2(0, mapRow),  new Vector3(9.7f, 0.3f, zPos * FLOOR_TILE_DEPTH + offset), new Vector3(0, 0, 0));
			}
			// junction drops before the row's parts are built, so on the last junction row the
			// builders already see 0 and place lamps, signs and props again.
			junction--;
			float sh = -0.0f;
			CreateRoadLeft(mapRow, sh, zPos);
			CreateTileLeft2(mapRow, sh, zPos);
			CreateTileLeft3(mapRow, sh, zPos);
			CreateTileRight1(mapRow, sh, zPos);
			CreateRoadRight(mapRow, sh, zPos);
			
		}
		#endregion
		#region NormalRoad
		else
		{
			float sh = 0.0f;
			CreateRoadLeft(mapRow, sh, zPos);
			CreateTileLeft2(mapRow, sh, zPos);
			CreateTileLeft3(mapRow, sh, zPos);
			CreateTileRight1(mapRow, sh, zPos);
			CreateRoadRight(mapRow, sh, zPos);
		}
		#endregion
	}
		
	// Destroy
	
	void DestoryTile(Vector2 mapPos)
	{
		// Destroy leaves the reference in the cell. Unity's overloaded null test makes it read
		// false afterwards, which MoveRoad relies on.
		if(mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model)
		{
			Destroy(mapData[(int)mapPos.x, (int)mapPos.y].modelObj.model);
		}
	}
	
	void CreateVehicleModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		player_modelObj.model = Instantiate(model ,pos, Quaternion.identity) as GameObject;
		player_modelObj.model.transform.parent = player.transform;
		player_modelObj.model.transform.localEulerAngles = rot;
		// Position is set again after parenting, so pos is applied as local to the player object.
		player_modelObj.model.transform.localPosition = pos;
		player_modelObj.model.layer = 0;
		if(gameType != GAMETYPE.NORMAL)
		{
			// Bonus modes freeze the car's y so impacts cannot lift it.
			player_modelObj.model.transform.rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
		}
	}

	// Vehicle select menu selection
	void CreateSelectVehicleModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		GameObject ma = Instantiate(model ,pos, Quaternion.identity) as GameObject;
		// Lineup cars are kinematic with no gravity, so only displaySelectVehicles moves them.
		ma.rigidbody.isKinematic = true;
		ma.rigidbody.useGravity = false;
		ma.transform.parent = vehicleLineup.transform;
		selectList.Add(ma);
	}
	// Vehicles that move towards player
	void CreateObstacleModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		GameObject ma = Instantiate(model ,pos, Quaternion.Euler(rot)) as GameObject;
		ma.transform.parent = obstacles.transform;
		obstacleList.Add(ma);	// Add to Obstacle list so vehicles can be moved towards player
#region KillerZombie
		if(gameType == GAMETYPE.BONUS3)
		{
			// In BONUS3 every spawn walks forward with a push of 100, and a killer is tagged
			// KILLERZOMBIE so MoveObjects turns it toward the car.
			Animator ani =	ma.GetComponent<Animator>();
			ani.SetBool("doWalk", true);
			ma.rigidbody.AddRelativeForce(Vector3.forward * 100.0f);
			if(isKillerZombie)
			{
				ma.tag = "KILLERZOMBIE";
			}
		}
#endregion
#region Crashs for Bonus 2, old junk car, exploding crashes, starship
		else
		if(selectedVehicle == 6)
		{
			// With vehicle 6 every spawn is blasted with force 1500 from a point up to 2 units
			// away. Random.Range(0, 1) returns 0, so crashCount is left at 0.
			crashCount = UnityEngine.Random.Range(0, 1);
			float spread;
			spread = (float)UnityEngine.Random.Range(-200, 200) / 100f;
			pos.x+=spread;
			spread = (float)UnityEngine.Random.Range(-200, 200) / 100f;
			pos.y+=spread;
			spread = (float)UnityEngine.Random.Range(-200, 200) / 100f;
			pos.z+=spread;
			ma.rigidbody.AddExplosionForce(1500.0f, pos, 4.0f, 0.1f);
		}
		else
		if(crashCount < 0)
		{
			// Otherwise crashCount counts down to -1 and the next spawn gets a 700 blast. For
			// example, from 0 the next spawn makes it -1 and the one after explodes and reloads it
			// to 5..9.
			crashCount = UnityEngine.Random.Range(5, 10);
			float spread;
			spread = (float)UnityEngine.Random.Range(-100, 100) / 100f;
			pos.x+=spread;
			spread = (float)UnityEngine.Random.Range(-100, 100) / 100f;
			pos.y+=spread;
			spread = (float)UnityEngine.Random.Range(-100, 100) / 100f;
			pos.z+=spread;
			ma.rigidbody.AddExplosionForce(700.0f, pos, 4.0f, 0.1f);
		}
		else
		{
			crashCount--;
		}
#endregion
	}
	// People walking along pavement
	GameObject createPavementModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		// Returns the new instance so addPeople can set its animation and push it.
		GameObject ma = Instantiate(model ,pos, Quaternion.Euler(rot)) as GameObject;
		ma.transform.parent = obstacles.transform;
		pavementList.Add(ma);
		return ma;
	}
	// Right and left buildings
	void CreateSceneryModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
#region TurningBuildingLeftToFaceRight
		// These building models are turned to 90 degrees, whatever rotation was passed in.
		if(model == gameModels.scenery_Model_apartment_brown ||
			model == gameModels.scenery_Model_apartment_orange ||
			model == gameModels.scenery_Model_apartment_red ||
			model == gameModels.scenery_Model_apartment_small_brown || 
			model == gameModels.scenery_Model_apartment_small_orange ||
			model == gameModels.scenery_Model_apartment_small_red ||
			model == gameModels.scenery_Model_office_step_blue ||
			model == gameModels.scenery_Model_office_step_brown ||
			model == gameModels.scenery_Model_office_step_grey ||
			model == gameModels.scenery_Model_store_corner_drug ||
			model == gameModels.scenery_Model_store_corner_pawn ||
			model == gameModels.scenery_Model_store_corner_video ||
			model == gameModels.scenery_Model_store_small_drug ||
			model == gameModels.scenery_Model_store_small_pawn ||
			model == gameModels.scenery_Model_store_small_video)
		{
			rot.y = 90.0f;
		}
#endregion
		GameObject ma = Instantiate(model ,pos, Quaternion.Euler(rot)) as GameObject;
		ma.transform.parent = obstacles.transform;
		sceneryList.Add(ma);
	}
	void createPropModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		GameObject ma = Instantiate(model ,pos, Quaternion.Euler(rot)) as GameObject;
		ma.transform.parent = obstacles.transform;
		propsList.Add(ma);	// Add to Obstacle list so vehicles can be moved towards player
	}
	// Coin Brick And Hit Bonus
	void CreateBonusModel3D(GameObject model, Vector3 pos, Vector3 rot)
	{
		GameObject ma = Instantiate(model ,pos, Quaternion.Euler(rot)) as GameObject;
		ma.transform.parent = obstacles.transform;
		bonusList.Add(ma);	// Add to Obstacle list so vehicles can be moved towards player
	}
#endregion

#region Pos Checking For New Items
	bool isNewObstaclePosOk(GameObject obstacle, Vector3 pos, Vector3 rot)	// Is Position and Collision ok
	{
		// Spacing factor per stage: obstacle bounds are stretched in z by 4 at stage 0, narrowing
		// to 2.5 at stage 9 and 2.25 after that.
		float amount = 2.25f;
		switch(stage)
		{
			case 0: amount = 4.0f; break;
			case 1: amount = 3.75f; break;
			case 2: amount = 3.75f; break;
			case 3: amount = 3.5f; break;
			case 4: amount = 3.25f; break;
			case 5: amount = 3.0f; break;
			case 6: amount = 3.0f; break;
			case 7: amount = 3.0f; break;
			case 8: amount = 2.75f; break;
			case 9: amount = 2.5f; break;
		}
 		// The template is moved to the candidate pose so its renderer bounds can be read there.
 		// Each of three tests must find the bounds clear of every live obstacle.
 		obstacle.transform.localPosition = pos;
 		obstacle.transform.localEulerAngles = rot;
		Bounds go = obstacle.renderer.bounds;
		Vector3 v = go.size;
		v.z *= amount;
  		go.size = v;
 		if(isBoundsIntercepting(go, obstacleList)) return false;
 		Vector3 p = pos;
 		// The second and third tests snap x to a lane centre: a negative x goes to LEFT_POS_X and
 		// any other to RIGHT_POS_X. A candidate at 4.5 is therefore also tested at -4.8.
 		if(p.x < 0)
		{
			p.x = LEFT_POS_X;
		}
		else
		{
			p.x = RIGHT_POS_X;
		}
 		obstacle.transform.localPosition = p;
 		go = obstacle.renderer.bounds;
 		if(isBoundsIntercepting(go, obstacleList)) return false;
		v = go.size;
		v.z *= amount;
  		go.size = v;
 		if(isBoundsIntercepting(go, obstacleList)) return false;
 		return true;
	}
	bool isNewSceneryPosOk(GameObject obstacle, Vector3 pos, Vector3 rot, int mapRow)	// Is Position and Collision ok
	{
		// Buildings need a 1.2x z gap from other buildings; the junction check above passes every
		// candidate.
		float amount = 1.2f;
 		obstacle.transform.localPosition = pos;
 		obstacle.transform.localEulerAngles = rot;
		Bounds go = obstacle.renderer.bounds;
		Vector3 v = go.size;
		v.z *= amount;
  		go.size = v;
		if(isBoundsInterceptingJunction(go,mapRow)) return false;
		if(isBoundsIntercepting(go, sceneryList)) return false;	// since can have building wider than a track have to stop this happening
		return true;
	}
	bool isNewPavementPosOk(GameObject obstacle, Vector3 pos, Vector3 rot)	// Is Position and Collision ok
	{
		// Lamp posts, signs and people need a 1.2x z gap from other pavement objects.
		float amount = 1.2f;
 		obstacle.transform.localPosition = pos;
 		obstacle.transform.localEulerAngles = rot;

		Bounds go = obstacle.renderer.bounds;
		Vector3 v = go.size;
		v.z *= amount;
  		go.size = v;
		
		if(isBoundsIntercepting(go, pavementList)) return false;
		return true;
	}
	bool isNewPropPosOk(GameObject obstacle, Vector3 pos, Vector3 rot)	// Is Position and Collision ok
	{
		// Props are stretched 5x in x and z, so they stay well apart from other props.
		float amount = 5.0f;
 		obstacle.transform.localPosition = pos;
 		obstacle.transform.localEulerAngles = rot;
		Bounds go = obstacle.renderer.bounds;
		Vector3 v = go.size;
		v.x *= amount;
		v.z *= amount;
  		go.size = v;
		if(isBoundsIntercepting(go, propsList)) return false;
 		return true;
	}
	bool isNewBonusPosOk(GameObject obstacle, Vector3 pos, Vector3 rot)	// Is Position and Collision ok
	{
		// Coins are doubled in x and z and tested against obstacles and coins together, so a coin
		// never spawns touching either.
		float amount = 2.0f;
 		obstacle.transform.localPosition = pos;
 		obstacle.transform.localEulerAngles = rot;
		Bounds go = obstacle.renderer.bounds;
		Vector3 v = go.size;
		v.x *= amount;
		v.z *= amount;
  		go.size = v;
		List<GameObject> l = new List<GameObject>();
		l.AddRange(obstacleList);
		l.AddRange(bonusList);
		if(isBoundsIntercepting(go, l)) return false;	// default x pos
		return true;
	}
	
	#endregion
}
