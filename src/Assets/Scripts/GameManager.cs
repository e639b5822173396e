/*
 * Holds scene-wide progress for saving: the scene's candles, chests and NPCs, and a lost soul
 * carrying lostSoulAmount at a stored position in a stored scene. RestartGame spawns that soul and
 * then revives the player by candle. LoadData restores the soul and the activated, opened and
 * talked-to states from GameData, and SaveData writes them back keyed by each object's id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour, ISaveManager
{
    public static GameManager instance;

    public Player player;

    [Header("Stuffs info")]
    public bool isBoosExist;
    public Candle[] candles;
    public Chest[] chests;
    public NPC[] npcs;

    [Header("Lost Soul")]
    [SerializeField] private GameObject lostSoulPrefab;
    [SerializeField] private SoulController lastLostSoul;
    public float lostSoulFacingRight;
    public string lostSoulSceneName;
    public Vector2 lostSoulPosition;
    public int lostSoulAmount;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(instance.gameObject);
            instance = this;
        }

        // Passing true includes inactive objects, so disabled candles, chests and NPCs are still
        // saved and restored.
        candles = FindObjectsOfType<Candle>(true);

        chests = FindObjectsOfType<Chest>(true);

        npcs = FindObjectsOfType<NPC>(true);

        // Reads PlayerManager.instance, so that manager must have set its instance before this
        // Awake runs.
        player = PlayerManager.instance.player;
    }

    public void RestartGame()
    {
        if (lostSoulAmount > 0)
        {
            // Stores the current facing so the spawned soul is set up to face the same way.
            lostSoulFacingRight = player.facingRight;
            GenerateSoul();
        }
        player.playerStats.RevivePlayerByCandle();
    }

    public Candle FindClosestCandle(Vector2 _targetPosition)
    {
        float closestDistance = float.PositiveInfinity;
        Candle closestCandle = null;
        foreach (Candle candle in candles)
        {
            // Only horizontal distance counts, and unsparked candles are skipped. Example: for a
            // target at x 10 with sparked candles at x 4 and x 13, the candle at 13 wins with
            // distance 3. Returns null when no candle is sparked.
            float _distance = Mathf.Abs(_targetPosition.x - candle.transform.position.x);
            if (_distance < closestDistance)
            {
                if (candle.isSparked)
                {
                    closestCandle = candle;
                    closestDistance = _distance;
                } // Select the candle that have been activated
            }
        }

        return closestCandle;
    }

    public void GenerateSoul()
    {
        // Souls appear only in the scene where they were lost. In any other scene, nothing spawns.
        if (SceneManager.GetActiveScene().name != lostSoulSceneName) return;
        // A previous soul that is not already running a coroutine is faded out, so old souls do
        // not pile up.
        if (lastLostSoul != null && lastLostSoul.coroutine == null) lastLostSoul.StartCoroutine(lastLostSoul.FadeOut());
        GameObject soulGO = Instantiate(lostSoulPrefab, lostSoulPosition, Quaternion.identity);
        soulGO.GetComponent<SoulController>().soulAmount = lostSoulAmount;
        soulGO.GetComponent<SoulController>().Setup(lostSoulFacingRight);
        lastLostSoul = soulGO.GetComponent<SoulController>();
    }

    public void LoadData(GameData _data)
    {
        lostSoulAmount = _data.lostSoulAmount;
        lostSoulSceneName = _data.lostSoulSceneName;
        lostSoulPosition = _data.lostSoulPosition;
        lostSoulFacingRight = _data.lostSoulFacingRight;

        // Spawns the restored soul on load when it carries any amount.
        if (lostSoulAmount > 0) GenerateSoul();

        foreach (KeyValuePair<string, bool> pair in _data.candles)
        {
            foreach (Candle candle in candles)
            {
                // Only true values act, and the break stops at the first object with the matching
                // id. Objects saved as false keep their scene state.
                if (candle.candleId == pair.Key && pair.Value == true)
                {
                    candle.CandleActivate();
                    break;
                }
            }
        }

        foreach (KeyValuePair<string, bool> pair in _data.chests)
        {
            foreach (Chest chest in chests)
            {
                if (chest.chestId == pair.Key && pair.Value == true)
                {
                    chest.ChestOpened();
                    break;
                }
            }
        }

        foreach (KeyValuePair<string, bool> pair in _data.npcs)
        {
            foreach (NPC npc in npcs)
            {
                if (npc.npcId == pair.Key && pair.Value == true)
                {
                    npc.SetHasTalked();
                    break;
                }
            }
        }
    }
    public void SaveData(ref GameData _data)
    {
        _data.lostSoulAmount = lostSoulAmount;
        _data.lostSoulSceneName = lostSoulSceneName;
        _data.lostSoulPosition = lostSoulPosition;
        _data.lostSoulFacingRight = lostSoulFacingRight;

        foreach (Candle candle in candles)
        {
            // Adds the key the first time an id is seen and overwrites it afterwards. Entries for
            // ids not in this scene are left as they were.
            if (!_data.candles.ContainsKey(candle.candleId)) _data.candles.Add(candle.candleId, candle.isSparked);
            else _data.candles[candle.candleId] = candle.isSparked;
        }

        foreach (Chest chest in chests)
        {
            if (!_data.chests.ContainsKey(chest.chestId)) _data.chests.Add(chest.chestId, chest.isOpened);
            else _data.chests[chest.chestId] = chest.isOpened;
        }

        foreach (NPC npc in npcs)
        {
            if (!_data.npcs.ContainsKey(npc.npcId)) _data.npcs.Add(npc.npcId, npc.hasTalked);
            else _data.npcs[npc.npcId] = npc.hasTalked;
        }
    }
}
