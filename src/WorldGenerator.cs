/*
 * Spawns random level prefabs and boost prefabs around randomly chosen spawn points, each from a
 * coroutine that restarts itself. New objects take the generator's current rotation, which
 * FixedUpdate keeps refreshing. The level interval RenderTime shrinks by 0.002 every second until
 * it falls below 0.035, so level objects appear faster over time. Boosts keep the fixed
 * RenderTimeBoosts interval.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WorldGenerator : MonoBehaviour
{

    public List<GameObject> objetsBoosts;
	private GameObject selectedobjectBoost;

    public List<GameObject> objectPrefabPoziom;
    private GameObject selectedPrefabPoziom;

    public Transform playerTransform;
    public GameObject ground;
    public List<Transform> positionSpawnPoziom;
    public Transform selectedSpawnPoziom;
	/// <summary>
	/// Both spawn paths share these, and each picks fresh indices before use.
	/// </summary>
	private int selectedPoziom, selectedBoost, selectedPosPoziom;
    /// <summary>
    /// Half-widths of the random offset: X and Z are drawn from [-Range, Range] around the chosen
    /// spawn point.
    /// </summary>
    public float RangeX, RangeZ;
    public Quaternion Qrotation;


    public float RenderTime = .13f;
    public float RenderTimeBoosts = .5f;

    void Start()
    {
		Qrotation = Quaternion.Euler(transform.eulerAngles);
		StartCoroutine (SpawnObjects ());
		StartCoroutine (FasterGen());
		StartCoroutine (SpawnBoosts ());
    }

	void FixedUpdate()
	{
		Qrotation = Quaternion.Euler(transform.eulerAngles);
	}

    // Update is called once per frame
    void Update()
    {
       
    }

	IEnumerator FasterGen()
	{
		yield return new WaitForSeconds (1f);
		// Checked before subtracting: from 0.13 it takes about 48 seconds to step down to 0.034,
		// and then it stops.
		if (RenderTime >= 0.035f) {
			RenderTime -= 0.002f;
		}
		StartCoroutine (FasterGen());
	}

    IEnumerator SpawnObjects() // Loop spawning prefabs
    {
        SpawnObject();
        // RenderTime is read on every cycle, so each change from FasterGen applies to the next
        // wait.
        yield return new WaitForSeconds(RenderTime);
        StartCoroutine(SpawnObjects());
    }
    public void SpawnObject() // Spawnuje losowy obiekt z losowej pozycji na planszy
    {
		playerTransform.GetComponent<_PlayerControll> ().SetyZero ();
        // With integer bounds, Random.Range excludes the upper one, so any list index can be
        // picked; an empty list makes the indexing below throw.
        selectedPoziom = Random.Range(0, objectPrefabPoziom.Count);
        selectedPrefabPoziom = objectPrefabPoziom[selectedPoziom];

        selectedPosPoziom = Random.Range(0, positionSpawnPoziom.Count);
        selectedSpawnPoziom = positionSpawnPoziom[selectedPosPoziom];

        Vector3 _Position = new Vector3(Random.Range(RangeX * -1, RangeX) + selectedSpawnPoziom.position.x, selectedSpawnPoziom.position.y, Random.Range(RangeZ * -1 ,RangeZ) + selectedSpawnPoziom.position.z);
		Instantiate (selectedPrefabPoziom, _Position, Qrotation);
    }

	IEnumerator SpawnBoosts() // Loop spawning prefabs
	{
		SpawnBoost();
		yield return new WaitForSeconds (RenderTimeBoosts);
		StartCoroutine (SpawnBoosts ());
	}
	void SpawnBoost() // Spawnuje losowy obiekt z losowej pozycji na planszy
	{
		// Boost
		selectedBoost = Random.Range (0, objetsBoosts.Count);
		selectedobjectBoost = objetsBoosts[selectedBoost];

		selectedPosPoziom = Random.Range(0, positionSpawnPoziom.Count);
		selectedSpawnPoziom = positionSpawnPoziom[selectedPosPoziom];

		// Boosts spawn 1 unit lower than level objects at the same spawn point.
		Vector3 _PositionB = new Vector3 (Random.Range (RangeX * -1, RangeX) + selectedSpawnPoziom.position.x, selectedSpawnPoziom.position.y - 1f, Random.Range (RangeZ * -1, RangeZ) + selectedSpawnPoziom.position.z);
		Instantiate (selectedobjectBoost, _PositionB, Qrotation);
	}
}
