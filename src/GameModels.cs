/*
 * Holds prefab references assigned in the Unity inspector for roads, ground tiles, vehicles,
 * buildings, props, people, zombies and a dust effect. Awake copies most of the vehicle, building,
 * prop, people and zombie fields into five arrays in a fixed order, so other code can pick a model
 * by index instead of by field. The road pieces, ground tiles, prop_Model_roadHole and dust are
 * not put in any array and are reached only through their own fields. An array's order is what
 * gives an index its meaning, and in places it differs from the order in which the fields are
 * declared.
 */
using UnityEngine;

public class GameModels : MonoBehaviour {

	/// <summary>
	/// Road pieces are not gathered into an array in Awake, so anything placing them must read
	/// these fields directly.
	/// </summary>
	public GameObject road_straight;
	public GameObject road_straightText;
	public GameObject road_t;
	public GameObject road_square;
	public GameObject road_roadhole;
	public GameObject road_junction;

	/// <summary>
	/// Ground tiles, like the road pieces, stay outside the arrays built in Awake.
	/// </summary>
	public GameObject grass_square;
	public GameObject grass2mud_square;
	public GameObject mud_square;
	public GameObject sand_square;
	public GameObject water_square;
	public GameObject gravel_square;
	public GameObject night_square;

	/// <summary>
	/// Vehicle prefabs: each one is copied into vehiclesArray in Awake, where the array order, not
	/// this declaration order, sets the index.
	/// </summary>
	public GameObject vehicle_Model_carRed;
	public GameObject vehicle_Model_carBlue;
	public GameObject vehicle_Model_carGreen;

	public GameObject vehicle_Model_pickup_blue;
	public GameObject vehicle_Model_pickup_red;
	public GameObject vehicle_Model_pickup_yellow;

	public GameObject vehicle_Model_pickup_full_blue;
	public GameObject vehicle_Model_pickup_full_red;
	public GameObject vehicle_Model_pickup_full_yellow;

	public GameObject vehicle_Model_van_blue;
	public GameObject vehicle_Model_van_green;
	public GameObject vehicle_Model_van_red;

	public GameObject vehicle_Model_busBlue;
	public GameObject vehicle_Model_busBrown;
	public GameObject vehicle_Model_busGrey;
	public GameObject vehicle_Model_rubbish;

	public GameObject vehicle_Model_dumper_blue;
	public GameObject vehicle_Model_dumper_red;
	public GameObject vehicle_Model_dumper_yellow;

	public GameObject vehicle_Model_mixer_blue;
	public GameObject vehicle_Model_mixer_red;
	public GameObject vehicle_Model_mixer_yellow;

	public GameObject vehicle_Model_ambulance;
	public GameObject vehicle_Model_taxi;
	public GameObject vehicle_Model_fire;
	public GameObject vehicle_Model_cop;

	public GameObject vehicle_Model_muscle_red;
	public GameObject vehicle_Model_muscle_orange;
	public GameObject vehicle_Model_muscle_blue;

	/// <summary>
	/// Building prefabs come in groups of three colour or shop variants, and Awake keeps each group
	/// together in scenery3DArray.
	/// </summary>
	public GameObject scenery_Model_house_green;
	public GameObject scenery_Model_house_orange;
	public GameObject scenery_Model_house_red;

	public GameObject scenery_Model_apartment_brown;
	public GameObject scenery_Model_apartment_orange;
	public GameObject scenery_Model_apartment_red;

	public GameObject scenery_Model_apartment_small_brown;
	public GameObject scenery_Model_apartment_small_orange;
	public GameObject scenery_Model_apartment_small_red;

	public GameObject scenery_Model_office_large_blue;
	public GameObject scenery_Model_office_large_brown;
	public GameObject scenery_Model_office_large_grey;

	public GameObject scenery_Model_office_med_blue;
	public GameObject scenery_Model_office_med_brown;
	public GameObject scenery_Model_office_med_grey;

	public GameObject scenery_Model_office_small_blue;
	public GameObject scenery_Model_office_small_brown;
	public GameObject scenery_Model_office_small_grey;

	public GameObject scenery_Model_office_step_blue;
	public GameObject scenery_Model_office_step_brown;
	public GameObject scenery_Model_office_step_grey;

	public GameObject scenery_Model_store_corner_drug;
	public GameObject scenery_Model_store_corner_pawn;
	public GameObject scenery_Model_store_corner_video;

	public GameObject scenery_Model_store_small_drug;
	public GameObject scenery_Model_store_small_pawn;
	public GameObject scenery_Model_store_small_video;

	/// <summary>
	/// Prop prefabs, all copied into props3DArray except prop_Model_roadHole further down.
	/// </summary>
	public GameObject prop_Model_bonus;
	public GameObject prop_Model_billboard;
	public GameObject prop_Model_fence;

	public GameObject prop_Model_bin;
	public GameObject prop_Model_bush;
	public GameObject prop_Model_dish;
	public GameObject prop_Model_flower;
	public GameObject prop_Model_hedge;
	public GameObject prop_Model_trash;
	public GameObject prop_Model_tree_large;
	public GameObject prop_Model_tree_med;
	public GameObject prop_Model_tree_small;

	public GameObject prop_Model_hydrant;
	public GameObject prop_Model_lamp;
	public GameObject prop_Model_traflight;
	public GameObject prop_Model_powerpole;

	public GameObject prop_Model_manhole;
	public GameObject prop_Model_drain;

	public GameObject prop_Model_barrier1;
	public GameObject prop_Model_barrier2;
	public GameObject prop_Model_barrier3;
	public GameObject prop_Model_detour;
	public GameObject prop_Model_noentry;
	public GameObject prop_Model_giveway;
	public GameObject prop_Model_roadclosed;
	public GameObject prop_Model_roadworks;
	public GameObject prop_Model_speed20;
	public GameObject prop_Model_speed30;
	public GameObject prop_Model_speed50;
	public GameObject prop_Model_stop;
	public GameObject prop_Model_warning;

	/// <summary>
	/// Not listed in props3DArray, so an index into that array can never produce this model.
	/// </summary>
	public GameObject prop_Model_roadHole;

	/// <summary>
	/// Each person type has three variants, always in black, brown, white order, which Awake keeps
	/// in people3DArray.
	/// </summary>
	public GameObject people_Model_business_black;
	public GameObject people_Model_business_brown;
	public GameObject people_Model_business_white;
	public GameObject people_Model_doctor_black;
	public GameObject people_Model_doctor_brown;
	public GameObject people_Model_doctor_white;
	public GameObject people_Model_fire_black;
	public GameObject people_Model_fire_brown;
	public GameObject people_Model_fire_white;
	public GameObject people_Model_hobo_black;
	public GameObject people_Model_hobo_brown;
	public GameObject people_Model_hobo_white;
	public GameObject people_Model_wife_black;
	public GameObject people_Model_wife_brown;
	public GameObject people_Model_wife_white;

	public GameObject people_Model_police_black;
	public GameObject people_Model_police_brown;
	public GameObject people_Model_police_white;
	public GameObject people_Model_punk_black;
	public GameObject people_Model_punk_brown;
	public GameObject people_Model_punk_white;
	public GameObject people_Model_road_black;
	public GameObject people_Model_road_brown;
	public GameObject people_Model_road_white;
	public GameObject people_Model_robber_black;
	public GameObject people_Model_robber_brown;
	public GameObject people_Model_robber_white;
	public GameObject people_Model_street_black;
	public GameObject people_Model_street_brown;
	public GameObject people_Model_street_white;
	public GameObject people_Model_trucker_black;
	public GameObject people_Model_trucker_brown;
	public GameObject people_Model_trucker_white;
	public GameObject people_Model_waitress_black;
	public GameObject people_Model_waitress_brown;
	public GameObject people_Model_waitress_white;


	/// <summary>
	/// Each zombie type has blue, green and grey variants, kept in that order in zombie3DArray.
	/// </summary>
	public GameObject zombie_Model_1_blue;
	public GameObject zombie_Model_1_green;
	public GameObject zombie_Model_1_grey;
	public GameObject zombie_Model_2_blue;
	public GameObject zombie_Model_2_green;
	public GameObject zombie_Model_2_grey;
	public GameObject zombie_Model_3_blue;
	public GameObject zombie_Model_3_green;
	public GameObject zombie_Model_3_grey;
	public GameObject zombie_Model_business_blue;
	public GameObject zombie_Model_business_green;
	public GameObject zombie_Model_business_grey;

	public GameObject zombie_Model_police_blue;
	public GameObject zombie_Model_police_green;
	public GameObject zombie_Model_police_grey;
	public GameObject zombie_Model_punk_blue;
	public GameObject zombie_Model_punk_green;
	public GameObject zombie_Model_punk_grey;
	public GameObject zombie_Model_riot_blue;
	public GameObject zombie_Model_riot_green;
	public GameObject zombie_Model_riot_grey;
	public GameObject zombie_Model_sherif_blue;
	public GameObject zombie_Model_sherif_green;
	public GameObject zombie_Model_sherif_grey;

	/// <summary>
	/// Single effect prefab, used directly and not through an array.
	/// </summary>
	public GameObject dust;

	/// <summary>
	/// Public and therefore serialized, but whatever the inspector puts in these arrays is replaced
	/// in Awake.
	/// </summary>
	public GameObject[] vehiclesArray;
	public GameObject[] scenery3DArray;
	public GameObject[] props3DArray;
	public GameObject[] people3DArray;
	public GameObject[] zombie3DArray;

	/// <summary>
	/// Awake runs before Start on scene objects, so scripts that read the arrays in their own Start
	/// find them filled; an unassigned prefab field becomes a null element rather than being
	/// skipped, so array lengths and indices stay fixed.
	/// </summary>
	void Awake () {

		// 29 entries: cars 0-2, pickups 3-5, full pickups 6-8, vans 9-11, buses 12-14, rubbish 15,
		// dumpers 16-18, mixers 19-21, then taxi 22 and ambulance 23, which is the reverse of
		// their field order, fire 24, cop 25 and muscle 26-28.
		vehiclesArray=new GameObject[]{
			vehicle_Model_carRed,vehicle_Model_carBlue,vehicle_Model_carGreen,
			vehicle_Model_pickup_blue,vehicle_Model_pickup_red,vehicle_Model_pickup_yellow,
			vehicle_Model_pickup_full_blue,vehicle_Model_pickup_full_red,vehicle_Model_pickup_full_yellow,
			vehicle_Model_van_blue,vehicle_Model_van_green,vehicle_Model_van_red,
			vehicle_Model_busBlue,vehicle_Model_busBrown,vehicle_Model_busGrey,vehicle_Model_rubbish,
			vehicle_Model_dumper_blue,vehicle_Model_dumper_red,vehicle_Model_dumper_yellow,
			vehicle_Model_mixer_blue,vehicle_Model_mixer_red,vehicle_Model_mixer_yellow,
			vehicle_Model_taxi,vehicle_Model_ambulance,vehicle_Model_fire,vehicle_Model_cop,
			vehicle_Model_muscle_red,vehicle_Model_muscle_orange,vehicle_Model_muscle_blue
		};
		// 27 entries in nine groups of three, so index / 3 gives the building kind and index % 3
		// the variant; for example, 13 gives group 4, the medium office, variant 1, brown.
		scenery3DArray=new GameObject[]{
			scenery_Model_house_green,scenery_Model_house_orange,scenery_Model_house_red,
			scenery_Model_apartment_brown,scenery_Model_apartment_orange,scenery_Model_apartment_red,
			scenery_Model_apartment_small_brown,scenery_Model_apartment_small_orange,scenery_Model_apartment_small_red,
			scenery_Model_office_large_blue,scenery_Model_office_large_brown,scenery_Model_office_large_grey,
			scenery_Model_office_med_blue,scenery_Model_office_med_brown,scenery_Model_office_med_grey,
			scenery_Model_office_small_blue,scenery_Model_office_small_brown,scenery_Model_office_small_grey,
			scenery_Model_office_step_blue,scenery_Model_office_step_brown,scenery_Model_office_step_grey,
			scenery_Model_store_corner_drug,scenery_Model_store_corner_pawn,scenery_Model_store_corner_video,
			scenery_Model_store_small_drug,scenery_Model_store_small_pawn,scenery_Model_store_small_video
		};

		// 31 entries whose order differs from the field order: bonus, billboard and fence 0-2,
		// then bush 3, tree_large 4, tree_med 5, flower 6, bin 7, tree_small 8, and the road signs
		// run from barrier1 at 18 to warning at 30.
		props3DArray=new GameObject[]{
			prop_Model_bonus,prop_Model_billboard,prop_Model_fence,
			prop_Model_bush,prop_Model_tree_large,prop_Model_tree_med,prop_Model_flower,prop_Model_bin,prop_Model_tree_small,
			prop_Model_dish,prop_Model_hedge,prop_Model_trash,
			prop_Model_hydrant,prop_Model_lamp,prop_Model_traflight,prop_Model_powerpole,
			prop_Model_manhole,prop_Model_drain,
			prop_Model_barrier1,prop_Model_barrier2,prop_Model_barrier3,prop_Model_detour,
			prop_Model_noentry,prop_Model_giveway,prop_Model_roadclosed,prop_Model_roadworks,
			prop_Model_speed20,prop_Model_speed30,prop_Model_speed50,prop_Model_stop,prop_Model_warning
		};
		
		// 36 entries in twelve groups of three; the police group starts at 15 and waitress ends at
		// 35.
		people3DArray=new GameObject[]{
			people_Model_business_black,people_Model_business_brown,people_Model_business_white,
			people_Model_doctor_black,people_Model_doctor_brown,people_Model_doctor_white,
			people_Model_fire_black,people_Model_fire_brown,people_Model_fire_white,
			people_Model_hobo_black,people_Model_hobo_brown,people_Model_hobo_white,
			people_Model_wife_black,people_Model_wife_brown,people_Model_wife_white,
			people_Model_police_black,people_Model_police_brown,people_Model_police_white,
			people_Model_punk_black,people_Model_punk_brown,people_Model_punk_white,
			people_Model_road_black,people_Model_road_brown,people_Model_road_white,
			people_Model_robber_black,people_Model_robber_brown,people_Model_robber_white,
			people_Model_street_black,people_Model_street_brown,people_Model_street_white,
			people_Model_trucker_black,people_Model_trucker_brown,people_Model_trucker_white,
			people_Model_waitress_black,people_Model_waitress_brown,people_Model_waitress_white
		};

		// 24 entries; punk (12-14) comes before police (15-17) here, the reverse of the field
		// order, then riot 18-20 and sherif 21-23.
		zombie3DArray=new GameObject[]{
			zombie_Model_1_blue,zombie_Model_1_green,zombie_Model_1_grey,
			zombie_Model_2_blue,zombie_Model_2_green,zombie_Model_2_grey,
			zombie_Model_3_blue,zombie_Model_3_green,zombie_Model_3_grey,
			zombie_Model_business_blue,zombie_Model_business_green,zombie_Model_business_grey,
			zombie_Model_punk_blue,zombie_Model_punk_green,zombie_Model_punk_grey,
			zombie_Model_police_blue,zombie_Model_police_green,zombie_Model_police_grey,
			zombie_Model_riot_blue,zombie_Model_riot_green,zombie_Model_riot_grey,
			zombie_Model_sherif_blue,zombie_Model_sherif_green,zombie_Model_sherif_grey
		};
	}
}
