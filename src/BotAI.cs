/*
 * Drives a bot with a NavMeshAgent through a three-state machine, advanced once per frame. In
 * selectTarget it casts around its facing direction for an Env and falls back to a free spawn
 * point. In walkToTarget it walks there until close enough or until the target deactivates. In
 * waitToTime it halts the agent until waitExpiration.
 */
using System.Collections;
using UnityEngine;

public class BotAI : JackMonoBehaviour
{
    private Vector3 targetPos = Vector3.zero;
    private Ray castRay = new Ray();
    /// <summary>
    /// Stays null when the bot is heading to a spawn point rather than an Env; the arrival check
    /// depends on this.
    /// </summary>
    private Env targetEnv = null;
    private UnityEngine.AI.NavMeshAgent agent_;
    public UnityEngine.AI.NavMeshAgent agent
    {
        get
        {
            if (agent_ == null)
                agent_ = GetComponent<UnityEngine.AI.NavMeshAgent>();
            return agent_;
        }
    }

    private MonsterCon monCon_;
    public MonsterCon monCon
    {
        get
        {
            if (monCon_ == null)
                monCon_ = GetComponent<MonsterCon>();
            return monCon_;
        }
    }

    private StateMachine sm_;
    public StateMachine sm
    {
        get
        {
            if (sm_ == null)
            {
                // sm_ is set before configuring, so reads of sm inside ConfigurateStateMachine
                // return this instance instead of building another.
                sm_ = new StateMachine();
                ConfigurateStateMachine(sm);
            }
            return sm_;
        }
    }

    /// <summary>
    /// Absolute time, compared against Time.time, at which waitToTime links back to selectTarget.
    /// </summary>
    [System.NonSerialized]
    public float waitExpiration;
    [System.NonSerialized]
    public StateMachine.OnEvent waitEndDelegate;

    protected void ConfigurateStateMachine(StateMachine sm)
    {
        sm.isLoggingEnabled = true;
        sm.logName = "BotAI " + monCon.nickName;
        var selTrgSt = new StateMachine.State("selectTarget");
        selTrgSt.OnEnter = () =>
        {
            castRay.origin = thisTransform.position;
            castRay.direction = thisTransform.forward;
            var castDistance = 50f;
            RaycastHit[] castHits = Physics.SphereCastAll(castRay, castDistance);
            JackUtils.SortCastHits(thisTransform.position, castHits);
            // Cleared each time so a stale target from an earlier pass is never reused.
            targetEnv = null;
            ArrayList targetHits;
            // The first matching hit that carries an Env component becomes the target.
            if (JackUtils.FindInCastHits(castHits, out targetHits, Tags.envs))
            {
                foreach (RaycastHit castHit in targetHits)
                {
                    var env = castHit.collider.GetComponent<Env>();
                    if (env != null)
                    {
                        targetEnv = env;
                        break;
                    }
                }
            }
            if (targetEnv != null)
                targetPos = targetEnv.thisTransform.position;
            else
                targetPos = EnvManager.inst.GetFreeSpawnPoint();
        };
        // Unconditional, so selecting a target always leads straight into walking.
        selTrgSt.AddLink("walkToTarget", () =>
        {
            return true;
        });
        sm.AddState(selTrgSt);

        var wlkTrgSt = new StateMachine.State("walkToTarget");
        wlkTrgSt.OnEnter = () =>
        {
            agent.destination = targetPos;
        };
        wlkTrgSt.AddLink("selectTarget", () =>
        {
            // An Env target counts as reached within 1 unit, a spawn point within 10; e.g. a spawn
            // point 8 units away already triggers reselection.
            return Vector3.Distance(targetPos, thisTransform.position) < ((targetEnv != null) ? 1f : 10f) || (targetEnv != null && !targetEnv.thisGameObject.activeSelf);
        });
        sm.AddState(wlkTrgSt);

        var wtmSt = new StateMachine.State("waitToTime");
        wtmSt.OnEnter = () =>
        {
            agent.isStopped = true;
        };
        // Resumes the agent before invoking the optional callback.
        wtmSt.OnExit = () =>
        {
            agent.isStopped = false;
            if (waitEndDelegate != null)
            {
                waitEndDelegate.Invoke();
            }
        };
        wtmSt.AddLink("selectTarget", () =>
        {
            return Time.time >= waitExpiration;
        });
        sm.AddState(wtmSt);
        // The bot starts by choosing a target.
        sm.SwitchStateTo(selTrgSt);
    }

    /// <summary>
    /// The agent is enabled and disabled together with this component.
    /// </summary>
    public void OnEnable()
    {
        agent.enabled = true;
    }

    public void OnDisable()
    {
        agent.enabled = false;
    }

    void Update()
    {
        sm.Update();
    }
}
