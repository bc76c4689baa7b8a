using UnityEngine;
using System.Collections.Generic;

public class Race : MonoBehaviour 
{
	/// <summary>
	/// In ready the field idles, go swaps in running jockeys for a single frame, run moves horses
	/// and camera, and over stops sound and camera.
	/// </summary>
	public enum RaceInnerState
	{
		ready,
		go,
		run,
		over,
	}

    /// <summary>
    /// Index of the current stage: the horses run from marker line_number toward the next one;
    /// static, so Start must reset it.
    /// </summary>
    public static int line_number = 0;
    /// <summary>
    /// Fixed field size: the three texture arrays need at least this many entries, and every line
    /// marker needs children Pos0 to Pos13.
    /// </summary>
    const int MAX_HORSE = 14;

	public GameObject horsePrefab;
	public GameObject jockeyRunPrefab;
	public GameObject jockeyIdlePrefab;
	public GameObject jockeyPrefab;
	/// <summary>
	/// Jockey seat relative to its horse; the turned offset flips the z sign because from stage 3
	/// on the horses are rotated 180 degrees.
	/// </summary>
	Vector3 jockeyOffset;
    Vector3 turnedJockeyOffset;

    public Camera moveCamera;

    Animation anim;
	GameObject horse;
	List<GameObject> horses;
	List<GameObject> jockeies;

	public Texture[] horse_textures;
	public Texture[] jockey_textures;
	public Texture[] rein_textures;

    public GameObject starter;

	public GameObject[] lines;
    public GameObject[] camera_pos;

	float timer;
    float camera_speed;
    GameObject look_at_horse;

    public static RaceInnerState current_race_inner_state;

    /// <summary>
    /// Rebuilt every run frame: 1-based horse numbers ordered by track position with the leader
    /// first, while pos_list holds the matching x values.
    /// </summary>
    public static List<int> ranks;
    public List<float> pos_list;
    bool isPosition = true;
    /// <summary>
    /// Set once a horse reaches the finish marker lines[5] during stage 5; the camera then looks at
    /// that marker instead of the leader.
    /// </summary>
    public static bool isCrossTheLine;

    /// <summary>
    /// Raised when stage 2 begins; nothing here clears it.
    /// </summary>
    public static bool isSwitchLoading;

	// Use this for initialization
	void Start () 
    {
        // Static fields keep their values between races, so Start resets them before Update reads
        // them.
        moveCamera.enabled = true;
        isCrossTheLine = false;
        ranks = new List<int>();
        pos_list = new List<float>();

        current_race_inner_state = RaceInnerState.ready;
        RaceStateParam rsp = new RaceStateParam(transform.localPosition.z - 100, this.gameObject);
        // The as cast yields null when the current parameter is not a BetStateParam, and reading
        // level_id then throws.
        rsp.level_id = (GameManager.current_stateparam as BetStateParam).level_id;
        rsp.sublevel_id = (GameManager.current_stateparam as BetStateParam).sublevel_id;
        
        GameManager.Instance.SwitchTo(new RaceState(), rsp,EnterExitState.CloseUI);
		jockeyOffset = new Vector3(0, 2.05951f, -0.17f);
        turnedJockeyOffset = new Vector3(0, 2.05951f, 0.17f);

        line_number = 0; 
        horses = new List<GameObject>();
        jockeies = new List<GameObject>();

		for (int i = 0; i < MAX_HORSE; i++) 
		{
			// The spawn pose follows the inner state: standing idle for ready, galloping for run.
			if(current_race_inner_state == RaceInnerState.ready)  
			{
				GameObject go = (GameObject)GameObject.Instantiate(horsePrefab);
				// Index i picks each horse's own skin, and its start spot is child Pos{i} of the
				// current line marker.
				go.transform.FindChild("BIP").renderer.material.mainTexture = horse_textures[i];
                go.transform.position = lines[line_number].transform.FindChild("Pos"+i).position;
                go.GetComponent<Animation>().Play("Idle");
				go.GetComponent<Animation>().playAutomatically = true;
				horses.Add(go);

				GameObject go2 = (GameObject)GameObject.Instantiate(jockeyPrefab);
				go2.transform.FindChild("BIP").renderer.material.mainTexture = jockey_textures[i];
				// The jockey sits at the offset above its horse and copies its rotation, and the
				// rein gets the texture with the same index.
				go2.transform.position = go.transform.position + jockeyOffset;
				go2.transform.rotation = go.transform.rotation;
				go2.GetComponent<Animation>().Play("idle");
				go2.GetComponent<Animation>().playAutomatically = true;
				go2.transform.FindChild("Rein").renderer.material.mainTexture = rein_textures[i];
				jockeies.Add(go2);
			}
			else if(current_race_inner_state == RaceInnerState.run)
			{
				GameObject go = (GameObject)GameObject.Instantiate(horsePrefab);
				go.transform.FindChild("BIP").renderer.material.mainTexture = horse_textures[i];
                go.transform.position = lines[line_number].transform.FindChild("Pos"+i).position;                
				go.GetComponent<Animation>().Play("Gallop");
				go.GetComponent<Animation>().playAutomatically = true;
				horses.Add(go);

				GameObject go2 = (GameObject)GameObject.Instantiate(jockeyPrefab);
				go2.transform.FindChild("BIP").renderer.material.mainTexture = jockey_textures[i];
				go2.transform.position = go.transform.position + jockeyOffset;
				go2.transform.rotation = go.transform.rotation;
				go2.GetComponent<Animation>().Play("run");
				go2.GetComponent<Animation>().playAutomatically = true;
				go2.transform.FindChild("Rein").renderer.material.mainTexture = rein_textures[i];
				jockeies.Add(go2);
			}
		}

		timer = 0;
        RaceAI.Instance.generateHorseRace(MatchType.Fourteen, line_number, horses, lines);
        camera_speed = 0;
        moveCamera.transform.position = camera_pos[0].transform.position;
        moveCamera.transform.rotation = camera_pos[0].transform.rotation;
	}

    void Update()
    {
        switch (current_race_inner_state)
        {
            case RaceInnerState.ready:
                
                for (int i = 0; i < MAX_HORSE; i++)
                {
                    // Idle is replayed every frame while the race waits for the start.
                    horses[i].GetComponent<Animation>().Play("Idle");                    
                    jockeies[i].GetComponent<Animation>().Play("idle");
                }
                break;
            case RaceInnerState.go:
                
                for (int i = 0; i < MAX_HORSE; i++)
                {
                    // The idle jockeys are destroyed and replaced by fresh running ones placed at
                    // each horse's current position.
                    NGUITools.Destroy(jockeies[i]);
                    GameObject go = (GameObject)GameObject.Instantiate(jockeyPrefab);
                    go.transform.FindChild("BIP").renderer.material.mainTexture = jockey_textures[i];
                    go.transform.position = horses[i].transform.position + jockeyOffset;
                    go.transform.rotation = horses[i].transform.rotation;
                    go.GetComponent<Animation>().Play("run");
                    go.GetComponent<Animation>().playAutomatically = true;
                    go.transform.FindChild("Rein").renderer.material.mainTexture = rein_textures[i];
                    jockeies[i] = go;
                    // This call sits inside the loop, so the gallop sound is started once per
                    // horse.
                    AudioController.Play("horse_gallop");
                }
                starter.GetComponent<Animation>().Play("Take 001");
                AudioController.Play("crow");
                // Switching to run straight away makes the go branch last a single frame.
                current_race_inner_state = RaceInnerState.run;
                break;
            case RaceInnerState.run:
                float delta = Time.deltaTime;
                timer += delta;
                // A stage ends when its travel_time has elapsed. With travel_time {10, 10, 0, 0,
                // 10, 3, 0}, stages 0, 1 and 4 take 10 s, stage 5 takes 3 s, and stages 2 and 3
                // advance on the next frame; after stage 6 is reached, the next frame goes to
                // over.
                if (line_number < RaceAI.Instance.max_line_number && timer >= RaceAI.Instance.travel_time[line_number])  
                {
                    line_number++;
                    if (line_number == 2)
                    {
                        isSwitchLoading = true;   
                    }
                    if (line_number == 3)
                    {
                        //起点に戻り距離リセット
                        moveCamera.transform.position = camera_pos[1].transform.position;
                        moveCamera.transform.rotation = camera_pos[1].transform.rotation;
                        moveCamera.fieldOfView = 20;
                        for (int i = 0; i<MAX_HORSE; i++)
                        {
                            horses[i].transform.position = getLinePos(line_number - 1, i).transform.position - horses[i].transform.position + getLinePos(line_number, i).transform.position;
                            horses[i].transform.Rotate(new Vector3(0, 180, 0));
                            jockeies[i].transform.Rotate(new Vector3(0, 180, 0));
                            jockeies[i].transform.position = horses[i].transform.position + turnedJockeyOffset;
                        }
                        
                    }
                    // New speeds are computed from positions taken after any stage-3 relocation,
                    // and the stage clock restarts.
                    RaceAI.Instance.generateHorseRace(MatchType.Fourteen, line_number, horses, lines);
				    timer = 0;
                }
                else if (line_number >= RaceAI.Instance.max_line_number)
                {
                    current_race_inner_state = RaceInnerState.over;
                    // Leaving with break skips movement and ranking on the frame that enters over.
                    break; 
                }
                
				// Ranking is an insertion sort by x. A horse moving toward larger x goes before
				// the first entry it is ahead of, and one moving toward smaller x goes before the
				// first entry with a larger x. With pos_list [5, 3] and a forward horse at x 4,
				// j=0 sets rank 1 and j=1 breaks, which gives [5, 4, 3]. A horse with zero speed
				// keeps rank 0 and goes to the front.
				pos_list.Clear ();
                ranks.Clear();
                for (int i = 0; i < MAX_HORSE; i++)
                {
					Animation horse_animation = horses[i].GetComponent<Animation>();
					// Rank 1 plays at 1.09x and rank 14 at 0.96x; the jockey runs at twice the
					// horse's rate.
					horse_animation["Gallop"].speed  = 1.1f - RaceAI.Instance.getCurrentHorseRank(i) * 0.01f;
					horse_animation.Play("Gallop");

					Animation jockey_animation = jockeies[i].GetComponent<Animation>();
					jockey_animation["run"].speed  = horse_animation["Gallop"].speed * 2.0f;
					jockey_animation.Play("run");

                    if (isPosition)
                    {
						int rank = 0;
						for(int j = 0; j < pos_list.Count; j++) 
						{				
							if (RaceAI.Instance.getCurrentHorseSpeed(i) > 0)
							{
								if (horses[i].transform.position.x > pos_list[j])
								{
									break;
								}								
								rank = j + 1;
							}
							
							if (RaceAI.Instance.getCurrentHorseSpeed(i) < 0)
							{
								if (horses[i].transform.position.x < pos_list[j])
								{
									break;
								}
								rank = j + 1;
							}
						}

						// ranks stays parallel to pos_list and stores the horse number i+1, not an
						// index.
						pos_list.Insert (rank, horses [i].transform.position.x);
						
						ranks.Insert(rank,i+1);
					
						Vector3 pos = horses[i].transform.position;                    
						// The rank above uses the position before this frame's move of speed times
						// delta.
						horses[i].transform.position = new Vector3(pos.x + RaceAI.Instance.getCurrentHorseSpeed(i) * delta, pos.y, pos.z);					
	                    
						// The horse that RaceAI ranks first, which can differ from the positional
						// order, sets the camera speed and the look target.
						if (RaceAI.Instance.getCurrentHorseRank(i) == 1)
						{
							camera_speed = RaceAI.Instance.getCurrentHorseSpeed(i);						
							look_at_horse = horses[i];
						}
						
                        if(line_number >= 3)
                        {
                            jockeies[i].transform.position = horses[i].transform.position + turnedJockeyOffset;
                        }
                        else
                        {
                            jockeies[i].transform.position = horses[i].transform.position + jockeyOffset;
                        }

						jockeies[i].transform.rotation = horses[i].transform.rotation;

                        if(line_number == 5)
                        {
                            // In the final stage the check counts an x at or below the marker's x
                            // as crossed. The first crossing starts the sound and sets
                            // isCrossTheLine, and the sound stops when the horse RaceAI ranks last
                            // crosses.
                            if (horses[i].transform.position.x <= lines[line_number].transform.position.x && !AudioController.IsPlaying("cross_the_line"))
                            {
                                AudioController.Play("cross_the_line");
                                isCrossTheLine = true;
                            }
                            if (horses[i].transform.position.x <= lines[line_number].transform.position.x && RaceAI.Instance.getCurrentHorseRank(i) == MAX_HORSE)
                            {
                                AudioController.Stop("cross_the_line");
                            }
                        }
                    }
                }

				Vector3 cp = moveCamera.transform.position;

                // After stage 3 the camera advances with the leader until it reaches the finish
                // marker's x. It then stays pinned there with time at half speed until over
                // restores it.
                if (line_number > 3)  
                {
                    if (moveCamera.transform.position.x <= lines[5].transform.position.x)
                    {
                        Time.timeScale = 0.5f;
					    moveCamera.transform.position = new Vector3(lines[5].transform.position.x, cp.y, cp.z);

                    }
                    else
                    {
                        moveCamera.transform.position = new Vector3(cp.x + camera_speed * delta, cp.y, cp.z);
                    }
                }
                else
                {
                    moveCamera.transform.position = new Vector3(cp.x + camera_speed * delta, cp.y, cp.z);
                }
		         
                //LookAt
                if (isCrossTheLine)
                {
                    moveCamera.transform.LookAt(lines[5].transform);
                }
                else
                {
                    // look_at_horse is set only in the ranking loop, so a rank-1 horse must have
                    // been found there before this LookAt.
                    moveCamera.transform.LookAt(look_at_horse.transform);
                }

                break;
            case RaceInnerState.over:
                // Runs every frame once over: it restores normal time, stops the race sounds and
                // disables the race camera.
                Time.timeScale = 1;
                AudioController.Stop("crow");
			    AudioController.Stop("horse_gallop");
				AudioController.Stop("cross_the_line");          
				
				moveCamera.enabled = false;
                
                break;
        }

    }
	

    /// <summary>
    /// Looks up the marker child Pos{index} of a line, and the line_number parameter hides the
    /// static field of the same name. FindChild returns null for a missing child, so .gameObject
    /// then throws.
    /// </summary>
    public GameObject getLinePos(int line_number, int index)
    {
        return lines[line_number].transform.FindChild("Pos" + index).gameObject;
    }
}
