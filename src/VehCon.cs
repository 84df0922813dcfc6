/*
 * Drives one traffic vehicle along the road graph and turns it into tumbling physics debris when a
 * player touches it. StartMovingFrom picks a random neighbouring node and queues two waypoints,
 * and Moving walks through them each frame. When the queue runs out, Moving restarts from the node
 * just reached, so the vehicle keeps driving on its own. A static list tracks every live vehicle,
 * and the spawner reads its count.
 */
using System.Collections.Generic;
using UnityEngine;

public class VehCon : JackMonoBehaviour {
    /// <summary>
    /// Entries are added in Start and removed in OnDestroy.
    /// </summary>
    public static List<VehCon> all = new List<VehCon>();

    /// <summary>
    /// The growth amount a monster gains for each vehicle it hits.
    /// </summary>
    public const float VehXp = 2f;
    public const float speed = 20f;

    public GameObject explosPfb;
	public Material darkenMat;

    RoadNodeComp prevNode;
    RoadNodeComp nextNode;

    [System.NonSerialized]
    public bool isAlive = true;

    Renderer ren_;
    public Renderer ren {
        get {
            if(ren_ == null) {
                ren_ = GetComponent<Renderer>();
            }
            return ren_;
        }
    }

    BoxCollider box_;
    public BoxCollider box {
        get {
            if(box_ == null) {
                box_ = GetComponent<BoxCollider>();
            }
            return box_;
        }
    }

    Rigidbody rb_;
    public Rigidbody rb {
        get {
            if(rb_ == null) {
                rb_ = GetComponent<Rigidbody>();
            }
            return rb_;
        }
    }

    Vector3 destination = new Vector3(-1,-1,-1);
    LinkedList<Vector3> pathPositions = new LinkedList<Vector3>();

    private void Start() {
        all.Add(this);
    }

    private void OnDestroy() {
        all.Remove(this);
    }

    /// <summary>
    /// MoveTowards stops exactly on the target, so the equality checks here detect arrival
    /// reliably. At 20 units/s and 60 fps, the vehicle moves about 0.33 units per frame.
    /// </summary>
    void Moving() {
        if(isMovingNow) {
            // This is a loop so that a waypoint equal to the current position is skipped in the
            // same frame.
            while(thisTransform.position == destination) {
                if(pathPositions.Count > 0) {
                    destination = pathPositions.First.Value;
                    pathPositions.RemoveFirst();

                    if(thisTransform.position != destination) {
                        thisTransform.rotation = Quaternion.LookRotation(destination - thisTransform.position);
                    }
                } else {
                    // The path is empty here, so a new leg is chosen from the node just reached.
                    // Setting destination to the current position keeps the loop going until the
                    // new waypoints are taken.
                    StartMovingFrom(nextNode);
                }
            }

            thisTransform.position = Vector3.MoveTowards(thisTransform.position, destination, speed * Time.deltaTime);
        }
    }

    List<Vector2> cachedStdDirs_;
    List<Vector2> StandartDirections() {
        if(cachedStdDirs_ == null) {
            cachedStdDirs_ = new List<Vector2>();
            cachedStdDirs_.Add(new Vector2(-1, 0));
            cachedStdDirs_.Add(new Vector2( 1, 0));
            cachedStdDirs_.Add(new Vector2( 0,-1));
            cachedStdDirs_.Add(new Vector2( 0, 1));
        }
        return cachedStdDirs_;
    }

    bool isMovingNow = false;
    /// <summary>
    /// Excludes the node the vehicle came from to avoid U-turns. At a dead end, where only that
    /// node connects, it drives back the way it came. prevDir stays 0 if no link leads back.
    /// </summary>
    public void StartMovingFrom(RoadNodeComp roadNode) {
        int prevDir = 0;

        List<int> possDirs = new List<int>();

        for(int i = 0; i < 4; i++) {
            if(roadNode.directions[i] != null) {
                if(roadNode.directions[i] != prevNode) {
                    possDirs.Add(i);
                } else {
                    prevDir = i;
                }
            }
        }

        int dirIndex;
        if(possDirs.Count == 0) {
            dirIndex = prevDir;
        } else {
            dirIndex = possDirs[UnityEngine.Random.Range(0, possDirs.Count)];
        }
        
        RoadNodeComp fromRoad = roadNode;
        RoadNodeComp toRoad = roadNode.directions[dirIndex];

        pathPositions = new LinkedList<Vector3>();
        pathPositions.AddLast(fromRoad.GetDepartureForDir(dirIndex));
        pathPositions.AddLast(toRoad.GetArriveForDir(dirIndex));
        
        // Matching the current position makes Moving pull the first waypoint straight away.
        destination = thisTransform.position;

        prevNode = fromRoad;
        nextNode = toRoad;

        isMovingNow = true;
    }

    private void Update() {
        if(isAlive) {
            Moving();
        }
    }

    private void OnTriggerEnter(Collider other) {
        if(other.tag == "Player") {
            var mCon = other.gameObject.GetComponentInParent<MonsterCon>();

            // Only a controllable monster gains growth, but the vehicle is wrecked by any collider
            // tagged Player.
            if(mCon != null && mCon.isControllable) {
                mCon.eatenSum += VehXp;
                mCon.UpdateGrowLevel();
            }

            ren.sharedMaterial = darkenMat;
            isMovingNow = false;

            // The collider becomes solid and the body non-kinematic so physics takes over. isAlive
            // false stops Update from moving it.
            box.isTrigger = false;
            rb.isKinematic = false;

            isAlive = false;

            Instantiate(explosPfb, thisTransform.position, thisTransform.rotation, thisTransform);
            Destroy(thisGameObject, 5);

            // The vehicle is pushed horizontally away from the player and upward. For example,
            // with the player at the origin and the car at (3,0,4), the direction is (0.6,1,0.8),
            // which gives a velocity of (12,20,16).
            var impulse = thisTransform.position - other.transform.position;impulse.y = 0; impulse = impulse.normalized; impulse.y =1;
            rb.velocity = impulse * speed;
            rb.angularVelocity = new Vector3(Random.Range(-360f,360f), Random.Range(-360f,360f), Random.Range(-360f,360f));
        }
    }
}
