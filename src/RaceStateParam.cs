/*
 * Race state parameter: a z offset and race object given at construction, plus level and sublevel
 * ids set afterwards.
 */
using UnityEngine;

public class RaceStateParam : StateParam
{
    public float offset_z;
    public GameObject race_object;
    public int level_id;
    public int sublevel_id;

    public RaceStateParam(float offset_z, GameObject race_object)
    {
        this.offset_z = offset_z;
        this.race_object = race_object;
    }
}
