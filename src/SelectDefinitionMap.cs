/*
 * Spawns one map prefab under this object and, when the grandparent is tagged GameController,
 * hands the map to GameControl. MapNum lets only the first AddMap call succeed.
 */
using UnityEngine;

public class SelectDefinitionMap : MonoBehaviour
{
    public GameObject[] Map;
    public GameObject[] MapInScence;
    private int MapNum;

    void Start(){
        MapNum = 0;
    }

    public void AddMap(int a){
        if(MapNum < 1){
            // The instance is stored at the same index a as its prefab, so MapInScence needs as
            // many slots as Map.
            MapInScence[a] = Instantiate(Map[a], transform.position, transform.rotation);
            MapInScence[a].transform.parent = gameObject.transform;
            if(transform.parent.parent.gameObject != null && transform.parent.parent.gameObject.CompareTag("GameController")){
                transform.parent.parent.GetComponent<GameControl>().Map = MapInScence[a];
            }
            MapNum += 1;
        }
    }
}
