/*
 * Spawns a bonus character from the `character` prefab at the first waypoint of its CharacterPath
 * and walks it toward each next waypoint every frame, respawning it when it reaches the last one.
 * Each waypoint's tag names the animation clip to play there. A waypoint tagged "idle" freezes the
 * character for 8 seconds, and 0.2 seconds into the freeze it raises the shared static isInAction
 * flag. kill() plays the death animation and removes the instance after 1.5 seconds. Outside the
 * tutorial it also counts the kill by prefab name, and it schedules the next spawn after
 * spawnInterval.
 */
using UnityEngine;

public class CharacterSpawner : MonoBehaviour
{
    public GameObject character;
    /// <summary>
    /// Static, so one flag is shared by every spawner. Only activatePlane sets it; freeze,
    /// stopFreeze and kill clear it.
    /// </summary>
    public static bool isInAction = false;
    GameObject characterInstance;

    CharacterPath path;

    Vector3 nextWP;

    int indexNextWP;

    bool isMoving;
    public float spawnInterval = 25.0f;
    // Use this for initialization
    void Start ()
    {
        // The path is read from the prefab, not the instance. spawn reads waypoints[1], so the
        // path needs at least two waypoints.
        path = character.GetComponent<CharacterPath>();
        // During the tutorial no spawn is scheduled here, so spawn() has to be called from
        // elsewhere.
        if (!TutorialManager.instance.enabledNow)
        {
            Invoke("spawn", spawnInterval);
        }
    }
	
    // Update is called once per frame
    void Update ()
    {
	    if (!GameplayManager.isPaused && isMoving)
        {
            characterInstance.transform.LookAt(nextWP);
            // Moves 10 units per second along the facing direction. The next line zeroes the pitch
            // so the character stays upright even when a waypoint sits higher or lower.
            characterInstance.transform.Translate(Vector3.forward * Time.deltaTime * 10, Space.Self);
            characterInstance.transform.eulerAngles = new Vector3(0, characterInstance.transform.eulerAngles.y, characterInstance.transform.eulerAngles.z);
            // At 10 units/s and 60 fps a step is about 0.17 units, well under the 0.6 threshold,
            // so a waypoint is not overshot.
            if ((characterInstance.transform.position - nextWP).magnitude < 0.6f)
            {
                // At the final waypoint the character respawns at once, without waiting
                // spawnInterval.
                if (indexNextWP == path.waypoints.Length - 1)
                {
                    isMoving = false;
                    Destroy(characterInstance);
                    spawn();
                }
                else
                {
                    characterInstance.GetComponent<Animation>().Play(path.waypoints[indexNextWP].tag);
                    if (path.waypoints[indexNextWP].tag == "idle")
                    {
                        // indexNextWP stays on the idle waypoint; stopFreeze advances it.
                        freeze();
                    }
                    else
                    {
                        indexNextWP++;
                        nextWP = path.waypoints[indexNextWP].transform.position;
                    }
                }
            }
        }
    }
    
    public void kill()
    {
        isMoving = false;
        isInAction = false;
        
        // Cancelling stopFreeze keeps a killed character from resuming its path.
        CancelInvoke("stopFreeze");
        characterInstance.GetComponent<Animation>().Play("dead");
        // The delay gives the death animation time to play before the instance is destroyed.
        Invoke("killInstance", 1.5f);
        Logger.Log("Bonus character killed");
        if (!TutorialManager.instance.enabledNow)
        {
            if (character.name.Contains("fish"))
            {
                AchievmentsManager.instance.fishCount++;
            }
            else if (character.name.Contains("frog"))
            {
                AchievmentsManager.instance.frogCount++;
            }
            else if (character.name.Contains("rabbit"))
            {
                AchievmentsManager.instance.rabbitCount++;
            }
            else if (character.name.Contains("bee"))
            {
                AchievmentsManager.instance.beeCount++;
            }
            else if (character.name.Contains("spider"))
            {
                AchievmentsManager.instance.spiderCount++;
            }
        }
        Invoke("spawn", spawnInterval);
    }
    void killInstance()
    {
        if (characterInstance != null)
        {
            Destroy(characterInstance);
        }
    }

    public void spawn()
    {
        // Each run starts at waypoint 0, heading for waypoint 1.
        indexNextWP = 1;
        nextWP = path.waypoints[1].transform.position;
        characterInstance = (GameObject)Instantiate(character, character.transform.position, character.transform.rotation);
        characterInstance.transform.position = path.waypoints[0].transform.position;
        characterInstance.GetComponent<Animation>().Play(path.waypoints[0].tag);
        isMoving = true;
    }

    private void freeze()
    {
        characterInstance.transform.LookAt(GameObject.FindGameObjectWithTag("ObriManovar").transform.position);
        isInAction = false;
        isMoving = false;
        // isInAction first drops to false, then becomes true 0.2 s later.
        Invoke("activatePlane", 0.2f);
        Invoke("stopFreeze", 8.0f);
    }
    void activatePlane()
    {
        isInAction = true;
    }
    void stopFreeze()
    {
        isInAction = false;
        indexNextWP++;
        nextWP = path.waypoints[indexNextWP].transform.position;
        characterInstance.GetComponent<Animation>().Play(path.waypoints[indexNextWP].tag);
        isMoving = true;

    }
}
