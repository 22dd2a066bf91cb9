/*
 * Server-side helpers that instantiate networked prefabs at the origin and spawn them to clients:
 * one marker per team slot, the ball, and the match state object.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MP_Spawner : NetworkBehaviour
{

    public static void SpawnObjects(Team team)
    {
        for (int i = 0; i < team.match_Var.MPObjects.Length; i++)
        {
            GameObject spawnMPObject = (GameObject)Instantiate(Soccer.soccer.Prefab_Object_MP.gameObject, Vector3.zero, Quaternion.identity);
            NetworkServer.Spawn(spawnMPObject);
            team.match_Var.MPObjects[i] = spawnMPObject.GetComponent<MP_Object>();
            // index and player_num go through the Network* setters so clients receive them; with
            // 11 slots the objects get indices 0 to 10 and names numbered 1 to 11.
            team.match_Var.MPObjects[i].Networkindex = i;

            if (team == Soccer.teamPlayer)
            {
                team.match_Var.MPObjects[i].Networkplayer_num = 0;
                team.match_Var.MPObjects[i].transform.name = "MP_Object TeamPlayer " + (i + 1);
            }
            else
            {
                team.match_Var.MPObjects[i].Networkplayer_num = 1;
                team.match_Var.MPObjects[i].transform.name = "MP_Object TeamOpponent " + (i + 1);
            }
        }
    }

    public static void SpawnBall()
    {
        // Any existing ball is despawned first, so Soccer.ball holds the new one.
        if (Soccer.ball != null)
            Soccer.DespawnBall();

        GameObject spawnMPObject = (GameObject)Instantiate(Soccer.soccer.Prefab_Ball.gameObject, Vector3.zero, Quaternion.identity);
        NetworkServer.Spawn(spawnMPObject);
        Soccer.ball = spawnMPObject.GetComponent<Ball>();
        Soccer.ball.enabled = true;

    }

    public static void SpawnMatch()
    {
        if (Soccer.match_MP != null)
            Soccer.DespawnMatchMP();

        GameObject spawnMPObject = (GameObject)Instantiate(Soccer.soccer.Prefab_Match_MP.gameObject, Vector3.zero, Quaternion.identity);
        // Soccer.match_MP is not set here; MP_Match.Update fills it once it finds the reference
        // null.
        NetworkServer.Spawn(spawnMPObject);
    }

    public override bool OnSerialize(NetworkWriter writer, bool forceAll)
    {
        return false;
    }

    public override void OnDeserialize(NetworkReader reader, bool initialState)
    {
    }
}
