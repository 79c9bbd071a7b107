/*
 * Central player component, reached through a static instance finder. It exposes sibling and child
 * components, turns a list of input objects on or off, and tracks death, invincibility and a
 * combined charge state. Each frame, Update pushes the shared speedScale into the body and walker,
 * then copies the charge data of the first action that is charging. Kill runs only once: it clears
 * body stickiness, invokes onKill and then broadcasts PlayerDead. InvincibleForTime sets
 * invincibility and schedules StopInvincible by name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Player : MonoBehaviour
{


    private static readonly ObjectInstanceFinder<Player> instanceFinder =new ObjectInstanceFinder<Player>("Player");
    public static Player Instance => instanceFinder.Instance;

    /// <summary>
    /// These properties call GetComponent on every access, and their results are not cached.
    /// </summary>
    public PlayerScore Score => GetComponent<PlayerScore>();
    public StickyWalker Walker => GetComponentInChildren<StickyWalker>(true);
    public PlayerBody Body => GetComponentInChildren<PlayerBody>(true);
    public PlayerSleeper Sleeper => GetComponent<PlayerSleeper>();

    public PlayerTime Time => GetComponent<PlayerTime>();

    public PlayerGenreSetting GenreSetting => GetComponent<PlayerGenreSetting>();

    public PlayerUgcSkin UgcSkin => GetComponent<PlayerUgcSkin>();

    [SerializeField]
    private List<GameObject> inputs;

    public bool Controllable
    {
        // Only the first input is read, so the list needs at least one entry. The setter changes
        // all of them.
        get => inputs[0].activeSelf;
        set { inputs.ForEach(input => input.SetActive(value)); }
    }

    private bool isDead;

    public bool IsDead
    {
        get
        {
            return isDead;
        }
        private set
        {
            isDead = value;
        }
    }

    private bool isInvincible;

    public bool IsInvincible
    {
        get
        {
            return isInvincible;
        }
        set
        {
            // InvincibleStateChanged fires only on a real change, so setting the same value twice
            // raises it once.
            if (isInvincible != value)
            {
                isInvincible = value;

                // invincible state was changed, raise InvincibleStateChanged event
                if (InvincibleStateChanged != null) InvincibleStateChanged(this);
            }
        }
    }


    public bool IsCharging { get; private set; }
    public float ChargeDirection { get; private set; }
    public float ChargeProgress { get; private set; }


    public delegate void BasicEventHandler(Player player);
    public event BasicEventHandler InvincibleStateChanged;
    public UnityEvent onKill=new UnityEvent();
    /// <summary>
    /// put a ValueScaler to modify speed of body and twoway character walker at same times
    /// </summary>
    public ValueScaler speedScale =new ValueScaler();
 
    private PlayerActionDash dashAction;
    public PlayerActionDash DashAction
    {
        get
        {
            if (dashAction == null)
            {
                dashAction = GetComponentInChildren<PlayerActionDash>();
            }
            return dashAction;
        }
    }

    List<PlayerAction> actions;
    private List<PlayerAction> Actions
    {
        get
        {
            if (actions == null)
            {
                // Inactive children are included. The list is built once, so actions added later
                // are never scanned.
                actions = new List<PlayerAction>(GetComponentsInChildren<PlayerAction>(true));
            }
            return actions;
        }
    }


    public void Kill()
    {
        if (!IsDead)
        {
            IsDead = true;
            Body.IsSticky = false;
            onKill.Invoke();
            Messenger.Broadcast(GameMessageTypes.PlayerDead, this, MessengerMode.DONT_REQUIRE_LISTENER);
        }
    }


    void Update()
    {
        Body.animationSpeedScale = speedScale;
        Walker.SpeedScale = speedScale;

        UpdateActionChargeState();
    }

    void UpdateActionChargeState()
    {
        bool isCharging = false;
        float chargeDirection = 0;
        float chargeProgress = 0;
        for (int i = 0; i < Actions.Count; i++)
        {
            if (Actions[i].IsCharging)
            {
                isCharging = true;
                chargeDirection = Actions[i].ChargeDirection;
                chargeProgress = Actions[i].ChargeProgress;
                if (Actions[i].InverseChargeProgress)
                {
                    // For example, a progress of 0.4 is reported as -0.4.
                    chargeProgress *= -1;
                }
                break;
            }
        }
        IsCharging = isCharging;
        ChargeDirection = chargeDirection;
        ChargeProgress = chargeProgress;
    }


    /// <summary>
    /// 无敌模式
    /// </summary>
    /// <param name="time"></param>
    public void InvincibleForTime(float time)
    {
        IsInvincible = true;
        // Cancelling first makes a new call restart the timer. Without it, an earlier shorter
        // timer could end invincibility early.
        this.CancelInvoke("StopInvincible");
        this.Invoke("StopInvincible", time);
    }

    void StopInvincible()
    {
        IsInvincible = false;
    }



}
