// Does the Unity host's part, and no more: builds the objects a race scene holds, with blank
// placeholder art, walks the player's path through the game states, calls each script's Start once
// and Update every frame, and prints what the game computed.
// dotnet run --project example -- LEVEL SUBLEVEL ID1 ... ID14 (the horse ids in the bet's finishing order)
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Example
{
    const float frame_time = 1f / 30;
    // Markers 0-2 lead along +x, markers 3-6 lead back along -x; lines[5] is the finish.
    static readonly float[] line_x = { 0, 100, 200, 200, 100, 0, -30 };

    public static void Main(string[] args)
    {
        List<int> ids = new List<int>();
        for (int p = 2; p < args.Length; p++)
        {
            ids.Add(int.Parse(args[p]));
        }
        enterBet(int.Parse(args[0]), int.Parse(args[1]), ids);
        Race race = buildRace();
        call(race, "Start");
        RaceStateParam param = (RaceStateParam)GameManager.current_stateparam;
        Console.WriteLine("state " + GameManager.current_gamestate.state + ", level " + param.level_id + ", sublevel " + param.sublevel_id);

        int stage = -1;
        runRace(race, () =>
        {
            if (Race.line_number != stage)
            {
                stage = Race.line_number;
                Console.WriteLine("stage " + stage + ": " + string.Join(" ", RaceAI.Instance.getCurrentHorseListByRank()));
            }
        });
        Console.WriteLine("finish: " + string.Join(" ", Race.ranks));
    }

    /// <summary>
    /// Menu, the daily reward wheel until it closes, category, then the bet on level_id and
    /// sublevel_id, whose result puts the horse ids in finishing order.
    /// </summary>
    public static void enterBet(int level_id, int sublevel_id, List<int> ids)
    {
        switchTo(new MenuState(), new StateParam());
        switchTo(new DailyRewardState(), new StateParam());
        SpinWheel wheel = new GameObject("SpinWheel").AddComponent<SpinWheel>();
        call(wheel, "Start");
        SpinWheel.stop_spinwheel = true;
        while (wheel != null)
        {
            frame(wheel);
        }
        switchTo(new CategoryState(), new StateParam());
        BetStateParam bet = new BetStateParam();
        bet.level_id = level_id;
        bet.sublevel_id = sublevel_id;
        switchTo(new BetState(), bet);

        List<MatchRecord> records = BetData.Instance.getCurrentMatchInfo().match_record_list;
        records.Clear();
        for (int p = 0; p < ids.Count; p++)
        {
            MatchRecord record = new MatchRecord();
            record.id = ids[p];
            record.rank = p + 1;
            records.Add(record);
        }
    }

    static void switchTo(IGameState state, StateParam param)
    {
        GameManager.Instance.SwitchTo(state, param, EnterExitState.CloseUI);
        Console.WriteLine("state " + GameManager.current_gamestate.state);
    }

    public static Race buildRace()
    {
        Race race = new GameObject("Race").AddComponent<Race>();
        race.moveCamera = new GameObject("Camera").AddComponent<Camera>();
        race.starter = new GameObject("Starter");
        race.starter.AddComponent<Animation>();
        race.lines = buildLines();
        race.camera_pos = new GameObject[] { placed("CameraPos0", new Vector3(line_x[0], 10, -30), null), placed("CameraPos1", new Vector3(line_x[3], 10, -30), null) };

        race.horsePrefab = new GameObject("Horse");
        race.horsePrefab.AddComponent<Animation>();
        placed("BIP", new Vector3(), race.horsePrefab).AddComponent<Renderer>();
        race.jockeyPrefab = new GameObject("Jockey");
        race.jockeyPrefab.AddComponent<Animation>();
        placed("BIP", new Vector3(), race.jockeyPrefab).AddComponent<Renderer>();
        placed("Rein", new Vector3(), race.jockeyPrefab).AddComponent<Renderer>();

        race.horse_textures = new Texture[14];
        race.jockey_textures = new Texture[14];
        race.rein_textures = new Texture[14];
        for (int i = 0; i < 14; i++)
        {
            race.horse_textures[i] = new Texture();
            race.jockey_textures[i] = new Texture();
            race.rein_textures[i] = new Texture();
        }
        return race;
    }

    /// <summary>
    /// The seven stage markers, each with a child Pos0 ... Pos13, one lane apart in z.
    /// </summary>
    public static GameObject[] buildLines()
    {
        GameObject[] lines = new GameObject[line_x.Length];
        for (int k = 0; k < lines.Length; k++)
        {
            lines[k] = placed("Line" + k, new Vector3(line_x[k], 0, 0), null);
            for (int i = 0; i < 14; i++)
            {
                placed("Pos" + i, new Vector3(0, 0, 2 * i), lines[k]);
            }
        }
        return lines;
    }

    static GameObject placed(string name, Vector3 localPosition, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Sets the race going, as the game's start does, and runs its frames until it is over,
    /// including the over state's own frame; afterFrame runs after each one.
    /// </summary>
    public static void runRace(Race race, Action afterFrame)
    {
        Race.current_race_inner_state = Race.RaceInnerState.go;
        while (race.moveCamera.enabled)
        {
            frame(race);
            afterFrame();
        }
    }

    /// <summary>
    /// One frame, as Unity runs it: deltaTime scaled by timeScale, then the script's Update.
    /// </summary>
    public static void frame(MonoBehaviour script)
    {
        Time.deltaTime = frame_time * Time.timeScale;
        call(script, "Update");
    }

    public static void call(MonoBehaviour script, string method)
    {
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
    }
}
