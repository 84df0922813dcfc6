/*
 * Keeps the road traffic topped up. Every 0.1 s, once RoadInfo.inst exists, it spawns at most one
 * random vehicle prefab on a random road node while fewer than 60 vehicles are alive. It then
 * starts the new vehicle driving from that node. This means at most 10 vehicles per second, so
 * filling an empty road takes at least 6 s.
 */
using UnityEngine;

public class VehSpawner : MonoBehaviour {
    public const int vehLimit = 60;

    RoadInfo roadInfo_;
    RoadInfo roadInfo {
        get {
            if(roadInfo_ == null) {
                roadInfo_ = GetComponent<RoadInfo>();
            }
            return roadInfo_;
        }
    }

    public Transform vehRoot;
    public GameObject[] variants;
    
    void CheckCount() {
        if(VehCon.all.Count < vehLimit) {
            // Random.Range with int arguments excludes the upper bound, so every valid node and
            // variant can be chosen.
            int roadNodeIndex = Random.Range(0, roadInfo.roadComps.Length);
            var roadNode = roadInfo.roadComps[roadNodeIndex];

            int variantIndex = Random.Range(0, variants.Length);
            var prefab = variants[variantIndex];

            var newInst = Instantiate(prefab, vehRoot);
            newInst.transform.position = roadNode.thisTransform.position;

            var newVehCon = newInst.GetComponent<VehCon>();
            newVehCon.StartMovingFrom(roadNode);
        }
    }

    float checkCountLast = 5;
    float checkCountDelay = 0.1f;

    private void Start() {
        // Overwrites the initial 5, so the first check runs 0.1 s after Start.
        checkCountLast = Time.time;
    }

    private void Update() {
        if(RoadInfo.inst != null) {
            if(checkCountLast + checkCountDelay < Time.time) {
                checkCountLast = Time.time;
                CheckCount();
            }
        }
    }
}
