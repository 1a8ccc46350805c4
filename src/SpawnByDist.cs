/*
 * Spawns prefabs by distance travelled rather than by time. SelectSpn rolls a percentage and picks
 * the matching spawnData row. SelSpawnData turns that row into a concrete distance, height offset
 * and prefab index. Update spawns once this object has moved that distance plus the previous row's
 * spnLength since the last spawn, and a new row is then chosen.
 */
using UnityEngine;

public class SpawnByDist : MonoBehaviour 
{

		public bool IsDeleteSpn = false;

		public GameObject[] obj;

		float lastSpnX = 0.0f;

		SelSpawnData SelectedSPN;
		SelSpawnData lastSPN;

		Transform tr;
		/// <summary>
		/// The percentage bands [chance_min, chance_max) cover 0 to 100 without gaps. The row's
		/// index is also the prefab index into obj, so obj needs at least seven entries. For
		/// example, a roll of 40 falls in the 35 to 45 band and picks row 2, which spawns obj[2].
		/// </summary>
		spawnData[] spnData = new spawnData[] 
		{
			new spawnData(0,15,   2.5f,3f,   -1.1f,1.1f,
			              			2,8,21),
			new spawnData(15,35,  0.9f,1.5f, -1.1f,1.1f,
			              			2,8,7),
			new spawnData(35,45,  0.5f,1f,   -1.1f,1.1f,
			              			2,8,4),
			new spawnData(45,70,  1.3f,1.8f, -1.1f,1.1f,
			              			2,8,10),
			new spawnData(70,80,  0.9f,1.5f, -1.1f,1.1f,
			              			2,8,7),
			new spawnData(80,90,  2.5f,3f,   -1.1f,0.9f,
			              			2,8,21),
			new spawnData(90,100, 0.9f,1.5f, -1.1f,1.1f,
			              			2,8,7)
		};
		
		// Use this for initialization
		void Start () 
		{
				tr = GetComponent<Transform>();
				lastSpnX = tr.position.x;
				SelectSpn ();
				// A zero spnLength on this placeholder means the first spawn waits only for the
				// selected distance.
				lastSPN = new SelSpawnData(spnData [0],0);
				lastSPN.dist = 0;
				lastSPN.spnLength = 0;
		}
		
		// Update is called once per frame
		void Update () 
		{
			if (SelectedSPN != null) {
				var newDist = tr.position.x-lastSpnX;
				// For example, after a row-0 spawn (length 21) and a newly selected distance of 5,
				// the next spawn comes once x has grown by more than 26.
				if (newDist > SelectedSPN.dist+lastSPN.spnLength) {
					SpawnSelected ();
				}
			}
			else {
				SelectSpn ();
			}
		}

		void SelectSpn()
		{
				spawnData sl = null;
				// Both arguments are int literals, so the int overload returns a whole number from
				// 0 to 99, and some band always matches.
				float ch = Random.Range (0, 100);
				int i = 0;
				foreach (spawnData s in spnData) {
						if (ch >= s.chance_min & ch < s.chance_max) {
							sl = s;
							break;
						}
						i++;
				}
				SelectedSPN = new SelSpawnData (sl,i);
		}

		void SpawnSelected()
		{
				var v3 = new Vector3 (tr.position.x, tr.position.y + SelectedSPN.addY, tr.position.z);
				Instantiate (obj [SelectedSPN.arrNum], v3, tr.rotation);
				
				lastSpnX = tr.position.x;
				lastSPN = SelectedSPN;
				SelectedSPN = null;
				SelectSpn ();
		}



}

public class SelSpawnData
{
		public float dist;
		public float addY;
		public int arrNum;
		public float spnLength;
		public SelSpawnData(spawnData spn, int num)
		{
				dist = Random.Range (spn.minDist, spn.maxDist);
				addY = Random.Range (spn.add_y_min, spn.add_y_max);
				arrNum = num;
				spnLength = spn.spnLength;
		}
}

public class spawnData
{
		public float spnLength = 0.0f;
		public float nextTime_min = 0.0f;
		public float nextTime_max = 0.0f;
		public float chance_min = 0.0f;
		public float chance_max = 0.0f;
		public float add_y_min = 0.0f;
		public float add_y_max = 0.0f;
		public float minDist = 0.0f;
		public float maxDist = 0.0f;
		/// <summary>
		/// Arguments come in pairs: chance band, next-time range, y offset range, distance range,
		/// then the length added before the following spawn.
		/// </summary>
		public spawnData (float ichance_min,float ichance_max,
		                  float inextTime_min,float inextTime_max,
		                  float iadd_y_min,float iadd_y_max,
		                  float iminDist=0, float imaxDist=0,
		                  float ispnlenght=0)
		{
				nextTime_min = inextTime_min;
				nextTime_max = inextTime_max;
				chance_min = ichance_min;
				chance_max = ichance_max;
				add_y_min = iadd_y_min;
				add_y_max = iadd_y_max;
				minDist = iminDist;
				maxDist = imaxDist;
				spnLength = ispnlenght;
		}
}
