/*
 * Runs each playing frame. It reads lane taps, spawns obstacles, bonuses, props, people and
 * scenery with stage-based odds, tests crashes and pickups, and moves every object toward the
 * camera by playerSpeed * SPEEDx * Time.deltaTime. Road tiles are recycled row by row in mapData,
 * and junctions are started by a random countdown. stage rises with score and feeds the speed
 * caps, spawn chances, spacing and model ranges. setGameStatus switches modes and shows a one-off
 * help prompt the first time each GAMETYPE is played.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/*
 * GameLogic methods LOGIC
 */ 
public partial class GameLogic : MonoBehaviour {

	#region Logic And Physics
	/// <summary>
	/// In BONUS3 the zombie flags are read and cleared first, so a kill scores a point and a zombie
	/// hit ends the run. gameOver does not stop the rest of Logic in this frame.
	/// </summary>
	void Logic()
	{
		#region Special Game Logic
		if(gameType == GAMETYPE.BONUS3)
		{
			// Check for player colliding with zombie
			if(zombieKilledPlayer)
			{
				zombieKilledPlayer = false;
				gameOver();
			}
			if(playerKilledZombie)
			{
				playerKilledZombie = false;
				score++;
			}
		}
		#endregion
		#region General Game Logic
		// Obstacles are placed across the junction only while junction equals JUNCTION_LEFT;
		// otherwise they spawn in the lanes.
		if(junction == JUNCTION_LEFT)
		{
			AddObsticle(true);
		}
		else
		{
			AddObsticle(false);
		}
		// Collision runs after this frame's spawn, against objects not yet moved this frame.
		doCollision();
		AddBonus();
		doStage();
		#endregion
	}
	
	// Called every frame when in playing game mode
	void PlayerInput()
	{
		// Input is ignored until every touch and the mouse button are up after a screen change.
		if(waitUp)
		{
			if(Input.touchCount == 0 && !Input.GetMouseButton(0))
			{
				waitUp = false;
			}
			return;
		}
		if(doTouch)
		{
			int iPnts = Input.touchCount;
			if (iPnts>0)
			{
				// Every touch that ends or is cancelled this frame flips the lane once, so two
				// fingers lifted together flip twice and leave the car in the same lane.
				for (int i = 0; i < iPnts; i++)
				{
				    Touch touch = Input.GetTouch(i);
				    if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
				    {
				        ChangeLane();
					}
				}
			}
		 }
		 else
		 if(Input.GetMouseButtonUp(0))
		 {
			ChangeLane();
		 }
	}

	/// <summary>
	/// Same tap test as PlayerInput, but it reports the tap instead of acting on it. It does not
	/// look at waitUp.
	/// </summary>
	bool userTappedScreen()
	{
		if(doTouch)
		{
			int iPnts = Input.touchCount;
			if (iPnts>0)
			{
				for (int i = 0; i < iPnts; i++)
				{
				    Touch touch = Input.GetTouch(i);
					if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
					return true;
				}
			}
		 }
		 else
		 if(Input.GetMouseButtonUp(0))
		 {
			return true;
		 }
		return false;
	}



	// See if player has hit bonus, crashed, need to increase speed etc.
	void doCollision()
	{
		// The crash box copies the car's pose, then moves half the car's rendered length toward
		// -z, where obstacles come from, so it covers the front of the car.
		gameOverCollision.transform.localPosition 	= player_modelObj.model.transform.localPosition;
		gameOverCollision.transform.eulerAngles 	= player_modelObj.model.transform.eulerAngles;
		Vector3 v = gameOverCollision.transform.localPosition;
		float di = player_modelObj.model.transform.renderer.bounds.size.z *0.5f;
		v.z = player_modelObj.model.transform.localPosition.z - di ;
		gameOverCollision.transform.localPosition = v;
		if(isBoundsIntercepting(gameOverCollision.transform.renderer.bounds, obstacleList))
		{
			gameSoundScript.playStopSound(gameSoundScript.audioCrash, true, 0.0f);
			// A crash particle is created only while gob is null, lifted 4 units above the car.
			if(gob == null)
			{
				gob = Instantiate(particleGameOver, player_modelObj.model.transform.localPosition, Quaternion.identity) as GameObject;
				Vector3 pos = gob.transform.localPosition;
				pos.y += 4.0f;
				gob.transform.localPosition = pos;
				gob.SetActive(true);
			}
			
			// Only NORMAL and BONUS1 end on contact. In BONUS2 and BONUS3 a hit plays the crash
			// sound and the run goes on, ending by other rules.
			if(gameType == GAMETYPE.NORMAL || gameType == GAMETYPE.BONUS1)
			{
				gameOver();
			}
		}
		
		foreach(GameObject go in bonusList)
		{
			if(go.GetComponent<CollisionScript>().playerHit)
			{
				gameAudioSource.audio.PlayOneShot(gameSoundScript.audioPickedUpBonus);

				GameObject bonusParticle = Instantiate(particleBonus, go.transform.localPosition, Quaternion.identity) as GameObject;
				Vector3 pos = bonusParticle.transform.localPosition;
				pos.z--;
				bonusParticle.transform.localPosition = pos;
				bonusParticle.SetActive(true);

				bonusScore++;
				bonusList.Remove(go);
				Destroy(go);
				// The break is required: removing from bonusList inside foreach would make the
				// enumerator throw on its next step, so at most one pickup is collected per frame.
				break;
			}
		}

	}

	/// <summary>
	/// Reports whether candidate's renderer bounds touch any other object in the list, skipping the
	/// candidate itself.
	/// </summary>
	bool isOverlapping(GameObject candidate, List<GameObject> others)
	{
		foreach (GameObject other in others)
		{
		    if (other != candidate)
		    {
				Bounds b1 = candidate.renderer.bounds;
				if(b1.Intersects(other.renderer.bounds))
				{
					return true;
				}
			} 
		}
		return false;
	}
	
	/// <summary>
	/// Returns true on the first list object whose renderer bounds intersect candidate and records
	/// that object in lastCollision. An empty list gives false.
	/// </summary>
	bool isBoundsIntercepting(Bounds candidate, List<GameObject> others)
	{
		foreach (GameObject other in others)
		{
			if(candidate.Intersects(other.renderer.bounds))
			{
				lastCollision = other;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns false for any input, so the junction test in isNewSceneryPosOk passes every
	/// candidate.
	/// </summary>
	bool isBoundsInterceptingJunction(Bounds candidate, int mapRow)
	{
		return false;
	}
	
	/// <summary>
	/// Same search as isBoundsIntercepting, but returns the object hit, or null.
	/// </summary>
	GameObject retBoundsIntercepting(Bounds candidate, List<GameObject> others)
	{
		foreach (GameObject other in others)
		{
			if(candidate.Intersects(other.renderer.bounds))
			{
				lastCollision = other;
				return other;
			}
		}
		return null;
	}

	// Move road by moving player forward. Road has grid of cubes with model drawn on it
	void MoveRoad()	
	{
		// Remembers a row whose tile passed z 12. Only the last such row found is rebuilt in a
		// frame.
		int mapRowPickUp = -1;
		if(junction == 0)
		{
			// With no junction, a gap of Random.Range(2, r) frames is drawn and counted down; r is
			// 200, then 100 past stage 5 and 50 past stage 7. When the gap reaches 0, junction
			// becomes JUNCTION_BOTH and CreateRow builds the next 8 rows as a junction.
			if(junctionCount == 0)
			{
				int r = 200;
				if(stage > 5)r = 100;
				if(stage > 7)r = 50;
 				junctionCount = UnityEngine.Random.Range(2, r);
			}
			else
			{
				junctionCount --;
				if(junctionCount == 0)
				{
					junction = JUNCTION_BOTH;
				}
			}
		}
		
		for(int x=0; x<MAX_WIDTH_X_MAP; x++)
		{
			for(int z=0; z<MAX_DEPTH_Y_MAP; z++)
			{
				if(mapData[x,z].modelObj.model)
				{
					Vector3 mpos = mapData[x,z].modelObj.model.transform.localPosition;
					mpos.z+= playerSpeed * SPEEDx * Time.deltaTime;
					if(mpos.z>12.0f)
					{
						mapRowPickUp = z;
						offset = mpos.z;
					}
					mapData[x,z].modelObj.model.transform.localPosition = mpos;
					
				}
			}
		}
		if(mapRowPickUp != -1)
		{
			// DestroyRow clears all 9 columns, then CreateRow rebuilds the row 18 rows back at 18
			// * -4.97 + offset. With offset 12.3 that is about -77.2.
			DestroyRow(mapRowPickUp);
			CreateRow(mapRowPickUp, MAX_DEPTH_Y_MAP);
		}
	}
	
	void MoveObjects()
	{
		for(int i=0;i<obstacleList.Count;i++)
		{
			GameObject obstacle = obstacleList[i];
			Vector3 pos 		= obstacle.transform.localPosition;
			pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
			// An obstacle's sound starts once it comes within z -43, pitched at 0.5 + playerSpeed.
			if(pos.z > -43)
			{
				if(obstacle.transform.audio != null)
				{
					obstacle.transform.audio.enabled    = true;
					obstacle.transform.audio.pitch 		= 0.5f + playerSpeed;
				}
			}
			#region Killer Zombie Point At Player
			if(gameType == GAMETYPE.BONUS3)
			{
				if(obstacle.tag == "KILLERZOMBIE")
				{
					obstacle.transform.LookAt(player_modelObj.model.transform.localPosition);
				}
			}
			#endregion
			if(gameType == GAMETYPE.BONUS2)
			{
				// In BONUS2, any obstacle not tagged PLAYERHIT that reaches z 0 ends the run, and
				// return skips moving the rest this frame.
				if(pos.z > 0 && obstacle.tag != "PLAYERHIT")
				{
					gameOver();return;
				}
			}
			if(pos.z > 20.0f)
			{
				// Passing obstacles score except in BONUS3, where points come from kills.
				if(gameType != GAMETYPE.BONUS3)
				score++;
				Destroy(obstacle);
				obstacleList.RemoveAt(i);
				// Stage from score: one step past 5, past 15 and past 30, then (score - 30) / 15
				// more past 45. A score of 46 gives 3 + 1 = 4, and 60 gives 3 + 2 = 5.
				int st = 0;
				if(score>5)st++;
				if(score>15)st++;
				if(score>30)st++;
				if(score>45)
				{
					int ss = score - 5 - 10 - 15;
					ss /= LATER_STAGE_SPLIT;
					st += ss;
				}
				if(st!= stage)
				{
					stage = st;
					// changeStage makes the next road tiles show the new stage number.
					changeStage();
				}
			}
			// Destroy takes effect at the end of the frame, so writing the position of a
			// just-destroyed obstacle still works here.
			obstacle.rigidbody.transform.localPosition = pos;
		}
		
	}
	
	/// <summary>
	/// Buildings are removed past z 5 and props past z 0. The dust storm lasts until z 20, and its
	/// particles are pushed twice as far as the road moves.
	/// </summary>
	void moveScenery()
	{
		for(int i=0;i<sceneryList.Count;i++)
		{
			GameObject scenery 	= sceneryList[i];
			Vector3 pos 		= scenery.transform.localPosition;
			pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
			if(pos.z > 5.0f)
			{
				Destroy(scenery);
				sceneryList.RemoveAt(i);
			}
			scenery.transform.localPosition = pos;
		}
		for(int i=0;i<propsList.Count;i++)
		{
			GameObject prop 	= propsList[i];
			Vector3 pos 		= prop.transform.localPosition;
			pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
#region DustStorm
			if(prop.name == "Dust Storm(Clone)")
			{
				Vector3 wpos = prop.GetComponent<ParticleEmitter>().worldVelocity;
				wpos.z += playerSpeed * SPEEDx * Time.deltaTime * 2.0f;
				prop.GetComponent<ParticleEmitter>().worldVelocity = wpos;
				if(pos.z > 20.0f)
				{
					Destroy(prop);
					propsList.RemoveAt(i);
				}
				prop.transform.localPosition = pos;
			}
			else
			{
			
				if(pos.z > 0.0f)
				{
					Destroy(prop);
					propsList.RemoveAt(i);
				}
				prop.transform.localPosition = pos;
			}
#endregion
		}
	}
	
	/// <summary>
	/// People with a rigidbody are pushed forward every frame, 90 if walking and 180 otherwise, on
	/// top of moving with the road. Everyone on the pavement is removed past z 0.
	/// </summary>
	void movePavement()
	{
		for(int i=0;i<pavementList.Count;i++)
		{
			GameObject pavement 	= pavementList[i];
			if(pavement.rigidbody)
			{
				#region Moving Rigid Body People
				Vector3 pos 		= pavement.rigidbody.transform.localPosition;
				pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
				if(pos.z > 0.0f)
				{
					Destroy(pavement);
					pavementList.RemoveAt(i);
				}
				pavement.transform.localPosition = pos;
				
				Animator m = pavement.GetComponent<Animator>();
				if(m.GetBool("doWalk"))
				{
					pavement.rigidbody.AddRelativeForce(Vector3.forward * 90.0f);
				}
				else
				{
					pavement.rigidbody.AddRelativeForce(Vector3.forward * 180.0f);
				}
				#endregion
			}
			else
			{
				#region Not Moving People
				Vector3 pos 		= pavement.transform.localPosition;
				pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
				if(pos.z > 0.0f)
				{
					Destroy(pavement);
					pavementList.RemoveAt(i);
				}
				pavement.transform.localPosition = pos;
				#endregion
			}
		}
	}
	
	void moveBonus()
	{
		for(int i=0;i<bonusList.Count;i++)
		{
			GameObject bonus 	= bonusList[i];
			Vector3 pos 		= bonus.transform.localPosition;
			pos.z+=playerSpeed * SPEEDx * Time.deltaTime;
			if(pos.z > 0.0f)
			{
				Destroy(bonus);
				bonusList.RemoveAt(i);
			}
			#region HITBONUS bouncing
			// While a bonus tagged HITBONUS exists, lastCollision drops 1 unit per frame.
			if(bonus.tag == "HITBONUS")
			{
				Vector3 v = lastCollision.transform.localPosition;
				v.y -= 1;
				lastCollision.transform.localPosition = v;
			}
			#endregion
			bonus.transform.localPosition = pos;
		}
	}
	
	/// <summary>
	/// Destroys every row's tiles. The mapData cells keep their entries for CreateRow to fill
	/// again.
	/// </summary>
	void destroyRoad()	// clear road
	{
		for(int z=0; z<MAX_DEPTH_Y_MAP; z++)
		{
			DestroyRow(z);
		}
	}

	void destroyAllObjects()
	{
		for(int i=0;i<obstacleList.Count;i++)
		{
			Destroy(obstacleList[i]);
		}
		obstacleList.Clear();
	}
	
	void destoryAllScenery()
	{
		for(int i=0;i<sceneryList.Count;i++)
		{
			Destroy(sceneryList[i]);
		}
		sceneryList.Clear();
		for(int i=0;i<propsList.Count;i++)
		{
			Destroy(propsList[i]);
		}
		propsList.Clear();
	}
	void destoryAllBonus()
	{
		for(int i=0;i<bonusList.Count;i++)
		{
			Destroy(bonusList[i]);
		}
		bonusList.Clear();
	}
	
	/// <summary>
	/// The number shown is one-based: stage 2 paints "3".
	/// </summary>
	void changeStage()
	{
		showStage = stage + 1;
	}
	
	void doStage()
	{

	}
	#endregion
	
	#region Game Specific

	/// <summary>
	/// On touch, a swipe is a touch that ends within maxSwipeTime and has moved more than
	/// minSwipeDist since it began. For example, 120 pixels right in 0.3 s selects the next car.
	/// </summary>
	void inputLeftRight()
	{
		if (doTouch)
		{
			if (Input.touchCount > 0)
			{			
				foreach (Touch touch in Input.touches) 
				{
                    switch (touch.phase)
                    {
                        case TouchPhase.Began:
                            isSwipe = true;
                            fingerStartTime = Time.time;
                            fingerStartPos = touch.position;
                            break;

                        case TouchPhase.Canceled:
                            isSwipe = false;
                            break;

                        case TouchPhase.Ended:

                            float gestureTime = Time.time - fingerStartTime;
                            float gestureDist = (touch.position - fingerStartPos).magnitude;
							
                            if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                            {
                                Vector2 direction = touch.position - fingerStartPos;
                                Vector2 swipeType = Vector2.zero;
								
                                if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                                {
                                    swipeType = Vector2.right * Mathf.Sign(direction.x);	// Left/Right
									// A rightward swipe selects the next car and moves the lineup
									// target left by SELECT_GAP. Past the last index the increment
									// is undone, so the choice stays within selectList.
									if(swipeType.x > 0)
									{
										selectedVehicle++;
											if(selectedVehicle < selectList.Count)
											{
												vehicleLineupPos.x -= SELECT_GAP;
											}
											else
											{
												selectedVehicle --;
											}
									}
									else
									{
										selectedVehicle --;
										if(selectedVehicle >= 0)
										{
											vehicleLineupPos.x += SELECT_GAP;
										}
										else
										{
											selectedVehicle = 0;	
										}
									}
                                }
                                else
                                {
                                    // Up and down swipes are classified but change nothing.
                                    swipeType = Vector2.up * Mathf.Sign(direction.y);		// Up/Down
                                }
                                
                            }
                        break;
                    }
                }
            }
        }
        else
        if (Input.GetMouseButtonUp(0))
		{
            print("mouse x " + Input.mousePosition.x);
            // Mouse clicks left of x 140 select the next car; clicks anywhere else select the
            // previous one, stopping at 0.
            if(Input.mousePosition.x < 140.0f)
            {
                selectedVehicle++;
                if(selectedVehicle < selectList.Count)
                {
                    vehicleLineupPos.x -= SELECT_GAP;
                }
                else
                {
                    selectedVehicle --;
                }
            }
            else
            {
                selectedVehicle --;
                if(selectedVehicle >= 0)
                {
                    vehicleLineupPos.x += SELECT_GAP;
                }
                else
                {
                    selectedVehicle ++;	
                }
            }
		}
	}

	//	MovePlayer, Controlls car obents to left and right
	void MovePlayer()
	{
		// The lane position is eased first; then adj lowers the start speed by vehicle index.
		// Vehicle 0 gets 0, vehicles 1 to 21 get 0.1, 22 and 24 get 0.2, 23 gets 0.3 and any other
		// gets 0.4.
		UpdatePlayerPos();
		float mx 	= 1.2f;
		float ms 	= 1.2f;
		float adj   = 0.0f;
		
		// Since classis car is slow and old, will have it as the baseline. All other vehicles will get adjustd downwards, the newer better
		// vehicles will have more of a downward adjustment to add challenge.
		if(selectedVehicle == 0)adj = 0.0f;
		else
		if(selectedVehicle>=1 && selectedVehicle<=21)adj = 0.1f;
		else
		if(selectedVehicle==22 || selectedVehicle==24)adj = 0.2f;
		else
		if(selectedVehicle==23)adj = 0.3f;
		else
		adj = 0.4f;
		
		// Stages 10 and up keep ms at the full 1.2.
		switch(stage)	// Also Pick max speed at different stages
		{
			case 0: ms = mx * 0.4f; break;
			case 1: ms = mx * 0.5f; break;
			case 2: ms = mx * 0.6f; break;
			case 3: ms = mx * 0.7f; break;
			case 4: ms = mx * 0.8f; break;
			case 5: ms = mx * 0.85f; break;
			case 6: ms = mx * 0.9f; break;
			case 7: ms = mx * 0.92f; break;
			case 8: ms = mx * 0.95f; break;
			case 9: ms = mx * 0.97f; break;
		}	
		// For vehicle 0 at stage 0, ms is 0.48 and playerSpeedPos gains 0.04 per second. It stops
		// at 0.48 after 12 seconds, leaving playerSpeed at Lerp(0.4, 0.48, 0.48), about 0.44. Lerp
		// clamps t, so playerSpeed never exceeds ms + adj.
		if(playerSpeedPos < ms)
		{
			playerSpeedPos += getVehicleAccel()*Time.deltaTime;
			playerSpeed = Mathf.Lerp(0.4f, ms, playerSpeedPos) + adj;	// Get current speed between 0.4 (start) and ms (the max). This give accceleration
		}
	}
	// Get a value, the higher the value the fater the vehicle.
	float getVehicleAccel()
	{
		// Vehicle 0 accelerates at 0.04 per second and any other at 0.05, so playerSpeedPos
		// reaches 0.5 after 12.5 or 10 seconds.
		float aa = 0.04f;
		if(selectedVehicle == 0)aa = 0.04f;
		else
		aa = 0.05f;
		return aa;

	}

	// Creating and Moving Tile and Roads
    #region Tile and Road functions
	void CreateTileLeftm2(int mapRow, float y, float z)	// Pavement Left from user prespective
	{
		// The tile builders fill one grid cell each: the Vector2 holds the column slot and mapRow,
		// and z is zPos * -4.97 + offset.
		GameObject go = gameModels.grass_square;
		CreateTileModel3D(go, new Vector2(0, mapRow), new Vector3(39.5f, y, z * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90, 0));
	}
	void CreateTileLeftm1(int mapRow, float y, float z)	// Pavement Left from user prespective
	{
		GameObject go = gameModels.grass_square;
		CreateTileModel3D(go, new Vector2(1, mapRow), new Vector3(34.5f, y, z * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90, 0));
	}
	void CreateTileLeft0(int mapRow, float y, float z)	// Pavement Left from user prespective
	{
		GameObject go = gameModels.grass_square;
		CreateTileModel3D(go, new Vector2(2, mapRow), new Vector3(29, y, z * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90, 0));
	}
	void CreateTileLeft1(int mapRow, float y, float z)	// Pavement Left from user prespective
	{
		GameObject go = gameModels.grass_square;
		CreateTileModel3D(go, new Vector2(3, mapRow), new Vector3(23.5f, y, z * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90, 0));
		// Props are added only off a junction, so junction rows stay clear.
		if(junction == 0)
		addProps(new Vector3(23.5f, 0.3f, z * FLOOR_TILE_DEPTH + offset));
	}
	void CreateTileLeft2(int mapRow, float y, float z)	// Pavement Left from user prespective
	{
		Vector3 targetOPos = new Vector3(18.0f, y, 0);
		Vector3 targetORot = new Vector3(0, 90, 0);
		GameObject go = gameModels.grass_square;

		CreateTileModel3D(go, new Vector2(4, mapRow), new Vector3(targetOPos.x, targetOPos.y, targetOPos.z + z * FLOOR_TILE_DEPTH + offset), targetORot);
		if(junction == 0)
		{
			// Off a junction, a building may go in the far band, at SCENERY_X + 12 plus 0..9.
			AddScenery(mapRow, SCENERY_X + 12.0f + UnityEngine.Random.Range(0, 10));
			addProps(new Vector3(18.0f, 0.3f, z * FLOOR_TILE_DEPTH + offset));
		}
	}

	void CreateTileLeft3(int mapRow, float y, float z)	// Pavement lefr from user prespective
	{
		Vector3 targetOPos = new Vector3(12.5f, y, 0);
		Vector3 targetORot = new Vector3(0, 90, 0);
		GameObject go = gameModels.grass_square;

		CreateTileModel3D(go, new Vector2(5, mapRow), new Vector3(targetOPos.x, targetOPos.y, targetOPos.z + z * FLOOR_TILE_DEPTH + offset), targetORot);
		if(junction == 0)
		{
			AddScenery(mapRow, SCENERY_X);
			addProps(new Vector3(12.5f, 0.3f, z * FLOOR_TILE_DEPTH + offset));
		}
	}
	void CreateRoadLeft(int mapRow, float y, float z)
	{
		GameObject road = gameModels.road_straight;
		// The stage-number road tile is used only when showStage is set and the row is not a
		// junction.
		if(showStage != 0)
		{
			if(junction == 0)
			road = gameModels.road_straightText;
		}
		CreateTileModel3D(road, new Vector2(6, mapRow), new Vector3(9.7f, y, (z+1) * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90, 0));
		
		if(selectedVehicle == 24)	// Damaged starship has smoke
		{
			// smokeCount goes from 4 down to -1 before the next cloud, so vehicle 24 trails smoke
			// on every sixth left road row.
			if(smokeCount < 0)
			{
				smokeCount = 4;
				GameObject dust = Instantiate(gameModels.dust, new Vector3(0.0f, 10.0f, (z+1) * FLOOR_TILE_DEPTH + offset),  Quaternion.identity) as GameObject;
				dust.transform.parent = obstacles.transform;
				Vector3 world = dust.GetComponent<ParticleEmitter>().worldVelocity;
				// The cloud's particles are given z velocity 30, so they stream past the car.
				world.z = 30;
				dust.GetComponent<ParticleEmitter>().worldVelocity = world;
				propsList.Add(dust);
			}
			else
			{
				smokeCount--;
			}
		}
		if(junction == 0)showStage = 0;		// When not on junction reset showStage, lower lag
		
		// lampCount is reloaded in CreateRoadRight, which runs after this in CreateRow, so left
		// and right posts share the same rows.
		if(junction == 0 && lampCount == 0)	// Lamp post
		{
			addLampost(new Vector3(9.0f, 0.0f, (z+1) * FLOOR_TILE_DEPTH + offset), new Vector3(0, 90 , 0));
		}
		
		// Create stand people
		addPeople(new Vector3(9.7f, 0.0f, (z+1) * FLOOR_TILE_DEPTH + offset));
		// Road detail is tried only after an obstacle spawn that rolled 0 for isRoadWorks, or
		// after a junction spawn.
		if(isRoadWorks == 0)addRoadDetail(new Vector3(1.0f, 0.3f, (z+1) * FLOOR_TILE_DEPTH + offset), new Vector3(0.0f, 0.0f, 0.0f));
		if(junction == 0)
		{
			addSign(new Vector3(7.0f, 0.0f, (z+1) * FLOOR_TILE_DEPTH + offset), new Vector3(0.0f, 0.0f, 0.0f));
		}
	}
	void CreateRoadRight(int mapRow, float y, float z)
	{
		GameObject road = gameModels.road_straight;
		CreateTileModel3D(road, new Vector2(7, mapRow), new Vector3(-10.28f, y, z * FLOOR_TILE_DEPTH+ offset), new Vector3(0, 270, 0));

		// Create lamp post
		if(road == gameModels.road_straight && lampCount == 0)
		{
			// When lampCount is 0 a post is placed and the count set to 4. Four rows then count it
			// back to 0, so a post appears on every fifth row.
			lampCount = 4;
			addLampost(new Vector3(-9.28f, 0.0f, z * FLOOR_TILE_DEPTH + offset), new Vector3(0, 270 , 0));
		}
		else
		{
			lampCount--;
			if(lampCount < 0)lampCount=0;
		}
		
		addPeople(new Vector3(-10.28f, 0.0f, z * FLOOR_TILE_DEPTH+ offset));
		
		if(junction == 0)addSign(new Vector3(-7.6f, 0.0f, (z+1) * FLOOR_TILE_DEPTH + offset), new Vector3(0.0f, 180.0f, 0.0f));
	}

	void CreateTileRight1(int mapRow, float y, float z)	// Pavement Right Left from user prespective
	{
		Vector3 targetOPos = new Vector3(-13.0f, y, 0);
		Vector3 targetORot = new Vector3(0, -90, 0);
		GameObject go = gameModels.grass_square;

		CreateTileModel3D(go, new Vector2(8, mapRow), new Vector3(targetOPos.x, targetOPos.y , targetOPos.z + z * FLOOR_TILE_DEPTH + offset), targetORot);
		if(junction == 0)
		AddScenery(mapRow, -SCENERY_X);
	}
		
	// Destroy
		
	void DestroyRow(int row)
	{
		// Clears all 9 column slots of one row.
		for(int i=0; i<MAX_WIDTH_X_MAP; i++)
		{
			DestoryTile(new Vector2(i, row));
		}
	}

	// Physics
    #region Physics
	void ChangeLane()
	{
		// Skid pitch follows speed. Any x other than LEFT_POS_X counts as the right lane, so the
		// target always ends on one of the two lanes.
		gameSoundScript.transform.audio.pitch 		= 0.5f + playerSpeed;
		gameSoundScript.audio.PlayOneShot(gameSoundScript.audioSkid);
		if(targetPlayerPos.x == LEFT_POS_X)
		{
			targetPlayerPos.x = RIGHT_POS_X;
		}
		else
		{
			targetPlayerPos.x = LEFT_POS_X;
		}
	}
    
    // Update player position and rotation
	void UpdatePlayerPos()
	{
		// The car eases toward its lane at a rate of playerSpeed * 8 per second, so it changes
		// lanes faster at higher speed.
		Vector3 nvPos = Vector3.Lerp(player_modelObj.model.transform.localPosition, targetPlayerPos, playerSpeed * 8.0f * Time.deltaTime);
		player_modelObj.model.transform.localPosition = nvPos;
		// Within 0.8 units of the target x the car straightens. Otherwise it yaws 15 degrees and
		// rolls playerSpeed * 20 degrees toward the move.
		float mid = Mathf.Abs(targetPlayerPos.x - player_modelObj.model.transform.localPosition.x);
		if(mid > -0.8f && mid < 0.8f)
		{
			targetPlayerRot = new Vector3(0.0f, 0.0f, 0.0f);
		}
		else
		if(targetPlayerPos.x > player_modelObj.model.transform.localPosition.x)
		{
			targetPlayerRot = new Vector3(0.0f, -15.0f, -(playerSpeed * 20.0f));
		}
		else
		if(targetPlayerPos.x < player_modelObj.model.transform.localPosition.x)
		{
			targetPlayerRot = new Vector3(0.0f, 15.0f, playerSpeed * 20.0f);
		}
		// Each frame picks a random pitch target between -30 and 29.8 degrees ((0..299 - 150) *
		// 0.2), eased at playerSpeed * 4, which gives a jitter.
		float ix = UnityEngine.Random.Range(0,300);
		targetPlayerRot.x = (ix - 150.0f) * 0.2f;
		player_modelObj.model.transform.eulerAngles = new Vector3(
						Mathf.LerpAngle(player_modelObj.model.transform.eulerAngles.x, targetPlayerRot.x, playerSpeed * 4.0f * Time.deltaTime),
		                Mathf.LerpAngle(player_modelObj.model.transform.eulerAngles.y, targetPlayerRot.y, playerSpeed * 8.0f * Time.deltaTime),
		                Mathf.LerpAngle(player_modelObj.model.transform.eulerAngles.z, targetPlayerRot.z, playerSpeed * 8.0f * Time.deltaTime));
		
		// In BONUS1 the headlights follow the car, 3.9 up and 6.25 ahead.
		if(gameType == GAMETYPE.BONUS1)
		{
			Vector3 lpos = player_modelObj.model.transform.localPosition;
			lpos.y += 3.9f;
			lpos.z -= 6.25f;
			carHeadlights.transform.localPosition = lpos;
		}
	}
	#endregion
	
	#region Junction And Adding Random Obsticles, Lanposts, Bonus, Props
	// Junction and adding random obsticles, lanposts, bonus, props
	void AddObsticle(bool isJunc)
	{
		// hf caps the spawn chance per stage as a share of 400. Stage 0 caps at 60, so up to 60 in
		// 500 (12%) per frame. Stages past 15 use the default 0.7 share, 280.
		float hw = 400.0f;
		float hf = hw * 0.7f;
		switch(stage)
		{
			case 0: hf = hw * 0.15f; break;
			case 1: hf = hw * 0.2f; break;
			case 2: hf = hw * 0.25f; break;
			case 3: hf = hw *0.3f; break;
			case 4: hf = hw *0.35f; break;
			case 5: hf = hw *0.35f; break;
			case 6: hf = hw *0.35f; break;
			case 7: hf = hw *0.4f; break;
			case 8: hf = hw *0.45f; break;
			case 9: hf = hw *0.5f; break;
			case 10: hf = hw *0.55f; break;
			case 11: hf = hw *0.6f; break;
			case 12: hf = hw *0.6f; break;
			case 13: hf = hw *0.65f; break;
			case 14: hf = hw *0.65f; break;
			case 15: hf = hw *0.7f; break;
		}
		if(obsticleInterval < hf)
		{
			obsticleInterval += 0.05f;
		}
		// No spawn while 15 obstacles are already on the road.
		if(obstacleList.Count < 15)
		{
			int i = UnityEngine.Random.Range(0, 500);
			if(i < obsticleInterval)
			{
				isRoadWorks = 0;
				float xv;
				Vector3 targetOPos, targetORot;
				if(isJunc)
				{
					int ip;
					// A junction obstacle goes 3 to 6 units one side or 4 to 6 the other, near z
					// -71.
					int ipo = UnityEngine.Random.Range(0, 100);
					if(ipo < 50)
						ip = UnityEngine.Random.Range(3,7);
					else
						ip = -UnityEngine.Random.Range(4,7);

					int rd = UnityEngine.Random.Range(0, 3);
					targetOPos = new Vector3(ip, 0, -71.0f + rd);
					if(rd > 5)
					{
						targetORot = new Vector3(0, 270, 0);
					}
					else
					{
						targetORot = new Vector3(0, 90, 0);
					}
				}
				else
				{
					// In the lanes, x is LEFT_POS_X or RIGHT_POS_X plus -1.6..1.59. The left range
					// stays positive and the right range negative, so the rotation below follows
					// the lane.
					isRoadWorks = UnityEngine.Random.Range(0, 100);
					int hi = UnityEngine.Random.Range(0, 500);
					if(hi < 250)
					xv = LEFT_POS_X;
					else
					xv = RIGHT_POS_X;
					float spread = UnityEngine.Random.Range(-160,160);
					xv+=spread/100.0f;
					targetOPos = new Vector3(xv, 0, -74.0f);
					if(xv > 0)
					{
						targetORot = new Vector3(0, 0, 0);
					}
					else
					{
						targetORot = new Vector3(0, 180, 0);
					}
					// With vehicle 23, obstacles are flipped upside down and raised 2 units.
					if(selectedVehicle == 23)
					{
						targetORot.z = 180.0f;
						targetOPos.y += 2;
					}
				}
				// The template is checked before anything is created. A rejected spot simply skips
				// this frame's spawn.
				GameObject go = PickVehicle();
				if(isNewObstaclePosOk(go, targetOPos, targetORot))
				CreateObstacleModel3D(go, targetOPos, targetORot);
			}
		}
	}
	
	void AddScenery(int mapRow, float xPos)	// building
	{
		// With fewer than 10 buildings, each call has a 1 in 3 chance (0..99 of 0..299) to try one
		// at z -74.
		if(sceneryList.Count < 10)
		{
			int i = UnityEngine.Random.Range(0, 300);
			if(i < 100)
			{
				Vector3 targetOPos = new Vector3(xPos, 0, -74.0f);
				Vector3 targetORot = new Vector3(0, 0, 0);
				GameObject go = PickScenery();
				if(isNewSceneryPosOk(go, targetOPos, targetORot, mapRow))
				CreateSceneryModel3D(go, targetOPos, targetORot);
			}
		}
	}
	
	// Lamp and furnture posts and signs pavement junk
	void addProps(Vector3 pos)// lamppost
	{
		if(propsCount == 0)
		{
			// Random.Range(1, 2) with ints returns 1, so a prop is tried on every other call. The
			// model index i is 1 to 6: 1 faces 130 degrees, 2 faces 90, and 3 to 6 get a random
			// yaw.
			propsCount = UnityEngine.Random.Range(1, 2);
			int i = UnityEngine.Random.Range(1, 7);
			Vector3 targetORot;
			Vector3 targetOPos = pos;
			// Random.Range(0, 400) / 100 is integer division, so each offset is one of -2, -1, 0
			// or 1.
			float xpo = -2.0f + (UnityEngine.Random.Range(0, 400)/100);
			float zpo = -2.0f + (UnityEngine.Random.Range(0, 400)/100);
			targetOPos.x += xpo;
			targetOPos.z += zpo;
			if(i >= 3)
			{
				float xr = UnityEngine.Random.Range(0, 359);
				targetORot 	= new Vector3(0.0f, xr, 0.0f);
			}
			else
			if(i == 2)
			{
				targetORot = new Vector3(0, 90.0f, 0);
			}
			else
			{
				targetORot = new Vector3(0, 130.0f, 0);
			}
			GameObject go = gameModels.props3DArray[i];
			if(isNewPropPosOk(go, targetOPos, targetORot))
			createPropModel3D(go, targetOPos, targetORot);
		}
		else
		{
			propsCount--;
		}
	}
	
	void addLampost(Vector3 targetOPos, Vector3 targetORot)// lamppost
	{
		GameObject go = gameModels.prop_Model_lamp;
		// A lamp post is placed only if its stretched bounds are clear of other pavement objects.
		if(isNewPavementPosOk(go, targetOPos, targetORot))
		createPavementModel3D(go, targetOPos, targetORot);
	}
	
	void addSign(Vector3 targetOPos, Vector3 targetORot)
	{
		if(randSignProp==0)
		{
			// Signs are spaced 4 to 7 rows apart, using props3DArray indexes 21 to 29.
			randSignProp = UnityEngine.Random.Range(4,8);
			int i = UnityEngine.Random.Range(21, 30);
			GameObject go = gameModels.props3DArray[i];
			if(isNewPavementPosOk(go, targetOPos, targetORot))
			createPavementModel3D(go, targetOPos, targetORot);
		}
		else
		{
			randSignProp--;
		}
	}
	void addRoadDetail(Vector3 targetOPos, Vector3 targetORot)
	{
		// 11% chance (0..10 of 0..99). Index 16 is placed at x -6..5, and index 17 at x -6 or 6.
		int rd = UnityEngine.Random.Range(0, 100);
		if(rd > 10)return;
		rd = UnityEngine.Random.Range(16, 18);	// Prop Robot and Workers
		GameObject go = gameModels.props3DArray[rd];
		if(rd==16)
		{
			float sh = UnityEngine.Random.Range(0, 12) - 6;
			targetOPos.x = sh;
		}
		else
		{
			int re = UnityEngine.Random.Range(0, 10);
			if(re < 5)
			{
				targetOPos.x = -6.0f;
			}
			else
			{
				targetOPos.x = 6.0f;
			}
		}
		if(isNewPropPosOk(go, targetOPos, targetORot))
		createPropModel3D(go, targetOPos, targetORot);
	}
	void addPeople(Vector3 targetOPos) // Pavement Clutter
	{
		if(peopleCount == 0)
		{
			// People are spaced 2 to 14 rows apart. Vehicles 23, 24 and 25 draw from their own
			// index ranges, and any other vehicle draws from the whole array except its last
			// entry.
			peopleCount = UnityEngine.Random.Range(2, 15);
			int r = 0;
			if(selectedVehicle == 23)
			r = UnityEngine.Random.Range(3, 5);
			else
			if(selectedVehicle == 24)
			r = UnityEngine.Random.Range(6, 8);
			else
			if(selectedVehicle == 25)
			{
				if(UnityEngine.Random.Range(0, 100) < 50)
					r = UnityEngine.Random.Range(15, 17);
				else
					r = UnityEngine.Random.Range(24, 26);
			}
			else
			r = UnityEngine.Random.Range(0, gameModels.people3DArray.Length-1);
			// The person is nudged 0.5 to 2.4 units toward the road centre, and gets a
			// whole-number z shift of -2 to 1.
			float xr = ((float)UnityEngine.Random.Range(0,20)) / 10;
			float zr = -2.0f + (UnityEngine.Random.Range(0, 400)/100);
			targetOPos.z += zr;
			if(targetOPos.x < 0)
			{
				targetOPos.x += 0.5f + xr;
			}
			else
			{
				targetOPos.x -= 0.5f + xr;
			}
			Vector3 targetORot;
			float zrr;
			if(UnityEngine.Random.Range(1, 400) < 200)
			zrr = 180;
			else
			zrr = 0;
			targetORot = new Vector3(0, zrr , 0);
			GameObject go = gameModels.people3DArray[r];
			if(isNewPavementPosOk(go, targetOPos, targetORot))
			{
				GameObject p = createPavementModel3D(go, targetOPos, targetORot);
				Animator m = p.GetComponent<Animator>();
				// A roll under 200 walks with a push of 100; the rest run with a push of 200.
				int rr = UnityEngine.Random.Range(1, 400);
				if(rr < 200)
				{
					m.SetBool("doWalk", true);
					p.rigidbody.AddRelativeForce(Vector3.forward * 100.0f);
				}
				else
				if(rr <= 400)
				{
					m.SetBool("doRun", true);
					p.rigidbody.AddRelativeForce(Vector3.forward * 200.0f);
				}
			}
		}
		else
		{
			peopleCount--;
		}
	}
	
	void AddBonus()	// coins
	{
		if(bonusList.Count < 10)
		{
			if(bonusInterval == 0)
			{
				// Bonuses are spaced 20 to 49 calls apart, with under 10 alive. Each goes in the
				// left, middle or right lane with equal odds.
				bonusInterval = UnityEngine.Random.Range(20, 50);
				float xv;
				int i = UnityEngine.Random.Range(0, 1000);
				if(i < 333)
				xv = LEFT_POS_X;
				else
				if(i < 666)
				xv = MID_POS_X;
				else
				xv = RIGHT_POS_X;
				Vector3 targetOPos = new Vector3(xv, 0, -74.0f);
				Vector3 targetORot = new Vector3(0, 0, 0);
				GameObject go = gameModels.props3DArray[0];
				if(isNewBonusPosOk(go, targetOPos, targetORot))
				CreateBonusModel3D(go, targetOPos, targetORot);
			}
			else
			{
				bonusInterval--;
			}
		}
	}

	#endregion
	
	#region Picking Modelsx
	// When adding an obstacle pick a random model
	GameObject PickVehicle()
	{
		// In BONUS3, zombieCounter counts down to -1 before each killer zombie, drawn from index
		// 15 up. With adj 4 at stage 0 that is every fifth spawn, and every fourth at later
		// stages. Other zombies come from indexes 0 to 13.
		int adj;
		if(gameType == GAMETYPE.BONUS3)
		{
			adj=3;
			int i = 0;
			switch(stage)
			{
				case 0:	adj=4;	break;
				case 1:	adj=3;	break;
				case 2:	adj=3;	break;
				case 3:	adj=3;	break;
				case 4:	adj=3;	break;
			}
			zombieCounter--;
			if(zombieCounter < 0)
			{
				zombieCounter = adj;
				isKillerZombie = true;
				i = UnityEngine.Random.Range(15, gameModels.zombie3DArray.Length);
			}
			else
			{
				isKillerZombie = false;
				i = UnityEngine.Random.Range(0, 14);
			}
			return gameModels.zombie3DArray[i];
		}
		else
		{
			adj = gameModels.vehiclesArray.Length;
			// Outside BONUS3 the pool grows with stage: the first 8 models at stage 0, 14, 21 and
			// 24 at stages 1 to 3, 25 at stage 4, and the whole array from stage 5.
			switch(stage)	// Only run early stage models
			{
				case 0:	adj=8;	break;
				case 1:	adj=14;	break;
				case 2:	adj=21;	break;
				case 3:	adj=24;	break;
				case 4:	adj=25;	break;
			}
			int i = UnityEngine.Random.Range(0, adj);
			return gameModels.vehiclesArray[i];
		}
	}
	// When adding a piece of scenery pick a random model, with a limit as it gets more difficult
	GameObject PickScenery()
	{
		// Building index ranges follow stage. Stages 9 and up use 0..25, for example stage 3 draws
		// 21 to 25.
		int adj=0;
		int adj2 = 26;
		switch(stage)
		{
			case 0:	adj=0; adj2 = 2; break;
			case 1:	adj=0; adj2 = 2; break;
			case 2:	adj=0; adj2 = 8; break;
			case 3:	adj=21; adj2 = 26; break;
			case 4:	adj=21; adj2 = 26; break;
			case 5:	adj=9; adj2 = 20; break;
			case 6:	adj=9; adj2 = 20; break;
			case 7:	adj=21; adj2 = 26; break;
			case 8:	adj=9; adj2=20;	break;
		}
		int i = UnityEngine.Random.Range(adj, adj2);
		return gameModels.scenery3DArray[i];
	}

	#endregion
	
	#region Initilisation Of Items
	// Placing Items When Game Starts, 1st randomly places obstacles etc. After a few seconds the usual create row occures
	void create1stObsticles()
	{
		// Three starting obstacles at z -74, -69 and -64. Each is in the left or right lane,
		// spread by -2..1.99.
		for(int i=0;i<3;i++)
		{
			float xv;
			int ss = UnityEngine.Random.Range(0, 500);
			if(ss < 250)
			xv = LEFT_POS_X;
			else
			xv = RIGHT_POS_X;
			float spread = UnityEngine.Random.Range(-200,200);
			xv+=spread/100.0f;
			Vector3 targetOPos = new Vector3(xv, 0, -74 + (i*5));
			Vector3 targetORot;
			if(xv > 0)
			{
				targetORot = new Vector3(0, 0, 0);
			}
			else
			{
				targetORot = new Vector3(0, 180, 0);
			}
			GameObject go = PickVehicle();
			if(isNewObstaclePosOk(go, targetOPos, targetORot))
			CreateObstacleModel3D(go, targetOPos, targetORot);
		}
	}
	
	void create1stRoad()	// grab the pre-loaded road
	{
		// Row z gets index z, so with offset 0 the rows run from 0 back to about -84.5.
		for(int z=0; z<MAX_DEPTH_Y_MAP; z++)
		{
			CreateRow(z, z);
		}
	}
	
	void create1stScenery()
	{
		// Each of three left-side slots at z -45, -40 and -35 gets a building with 50% odds.
		for(int i=0;i<3;i++)
		{
			int si = UnityEngine.Random.Range(0, 500);
			if(si < 250)
			{
				Vector3 targetOPos = new Vector3(SCENERY_X, 0, -45 + (i*5));
				Vector3 targetORot = new Vector3(0, 0, 0);
				GameObject go = PickScenery();
				if(isNewSceneryPosOk(go, targetOPos, targetORot, i * 5))
				CreateSceneryModel3D(go, targetOPos, targetORot);
			}
		}
	}
	void create1stBonus()
	{
		// Each of three slots at z -45, -40 and -35 gets a coin with 50% odds, in a random lane.
		for(int i=0;i<3;i++)
		{
			int sh = UnityEngine.Random.Range(0, 500);
			if(sh < 250)
			{
				float xv;
				int spread = UnityEngine.Random.Range(0, 1000);
				if(spread < 333)
				xv = LEFT_POS_X;
				else
				if(spread < 666)
				xv = MID_POS_X;
				else
				xv = RIGHT_POS_X;
				Vector3 targetOPos = new Vector3(xv, 0, -45 + (i*5));
				Vector3 targetORot = new Vector3(0, 0, 0);
				GameObject go = gameModels.props3DArray[0];
				if(isNewBonusPosOk(go, targetOPos, targetORot))
				CreateBonusModel3D(go, targetOPos, targetORot);
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Counts as a tablet when the screen diagonal is at least 6 inches. For example, 1536x2048 at
	/// 264 dpi is 5.82 by 7.76 inches, about 9.7. Mouse mode always gives false.
	/// </summary>
	public bool isTablet()
	{
		if(!doTouch)return false;
		float screenWidth = Screen.width / Screen.dpi;
		float screenHeight = Screen.height / Screen.dpi;	
  		double diagGenSize = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
		if(diagGenSize >= 6.0)return true;
		return false;
	}
	#endregion
	#endregion
	
	#region Game Status Methods

	void setGameStatus(GAMEMODE mode)
	{
		switch(mode)
		{
			case GAMEMODE.MAIN_MENU : 
			{
					gameMusicScript.startMainMenuMusic(true);
					hudAnimPos 			= 0.0f;
					gameStatus = GAMEMODE.MAIN_MENU;
			}
			break;
			case GAMEMODE.PLAYING_GAME : 
			{
				// The mode's index string must match its position in GAMETYPE, because firstPlay
				// stores these strings.
				string gm = string.Empty;
				if(gameType == GAMETYPE.NORMAL)
				gm = "0";
				else
				if(gameType == GAMETYPE.BONUS1)
				gm = "1";
				else
				if(gameType == GAMETYPE.BONUS2)
				gm = "2";
				else
				if(gameType == GAMETYPE.BONUS3)
				gm = "3";
				gameMusicScript.startLevelMusic();
				string []firstplays = firstPlay.Split(',');
				bool isIn = false;
				foreach(string s in firstplays)
				{
					if(s == gm)
					{
						isIn = true;
						break;
					}	
				}
				// On the first play of a mode, its index is stored and help code 500 is shown, and
				// gameStatus stays unchanged until OK sets PLAYING_GAME. Later plays start at
				// once.
				if(!isIn)
				{
					firstPlay = firstPlay + "," + gm;
					CryptoPlayerPrefs.SetString("firstPlay", firstPlay);
					CryptoPlayerPrefs.Save();
					messOn = 500;
					waitUp = true;
				}
				else
				gameStatus = GAMEMODE.PLAYING_GAME;
			}
			break;
			case GAMEMODE.FINISHED_GAME:
			{
				// A crash waits 100 OnGUI calls before the panel, and the HUD slide-in restarts.
				gameOverCount		= 100;
				gameMusicScript.startMainMenuMusic(true);
				hudAnimPos 			= 0.0f;
				gameStatus = GAMEMODE.FINISHED_GAME;
			}
			break;	
			case GAMEMODE.PURCHASE_VEHICLE : 
			{
					createSelectVehicles();
					hudAnimPos 			= 0.0f;
					gameStatus = GAMEMODE.PURCHASE_VEHICLE;
			}
			break;
			case GAMEMODE.EARN : 
			{
					hudAnimPos 			= 0.0f;
					gameStatus = GAMEMODE.EARN;
			}
			break;
			case GAMEMODE.ABOUT : 
			{
					hudAnimPos 			= 0.0f;
					gameStatus = GAMEMODE.ABOUT;
			}
			break;
		}
	}	
	#endregion
}
