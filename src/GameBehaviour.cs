/*
 * Drives mushroom spawning for a game session. StartGame marks the game running, sets the time
 * scale to 1, starts a single repeating spawn coroutine and launches the session timer. Each tick
 * waits _appearFrequency seconds, then SpawnMush picks a random ready spawner and tells it whether
 * to spawn a trap. PauseGame freezes time and destroys every object tagged Mushroom or Flower. The
 * spawn delay is recomputed from Variables at Start and whenever the limit or disappear time is
 * set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBehaviour : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Time between two mushrooms spawn.")]
    private float _appearFrequency = 0.4f;

    [SerializeField]
    [Tooltip("Chance of spawning a trap mushroom (between 0 and 100).")]
    private int _trapChance = 20;

    [SerializeField]
    [Tooltip("The maximum simultaneous mushes in the same time.")]
    private int _maxSimultaneousObjects = 10;

    [SerializeField]
    [Tooltip("The time it takes a mushroom to disappear.")]
    private float _disappearTime = 5.0f;

    [SerializeField]
    [Tooltip("The session timer.")]
    private Timer _sessionTimer;

    private List<SpawnerBehaviour> _spawners = new List<SpawnerBehaviour>();
    private Coroutine _spawnCoroutine = null;

    private bool _gameRunning = false;

    public float AppearFrequency
    {
        get { return _appearFrequency; }
        set { _appearFrequency = value; }
    }

    public int MaxSimultaneousObjects
    {
        get { return _maxSimultaneousObjects; }
        set 
        {
            _maxSimultaneousObjects = value;
            // The recompute reads Variables rather than the field just assigned, and it overwrites
            // _appearFrequency.
            RecomputeAppearFrequency();
        }
    }

    public float DisappearTime
    {
        get { return _disappearTime; }
        set 
        { 
            _disappearTime = value; 
            RecomputeAppearFrequency();
        }
    }

    public int TrapChance
    {
        get { return _trapChance; }
        set { _trapChance = value; }
    }

     public bool GameRunning
    {
        get { return _gameRunning; } // GameRunning is read-only so we can't break the status of the game
    }

    public List<SpawnerBehaviour> Spawners
    {
        get { return _spawners; }
        set { _spawners = value; }
    }

    void Start()
    {
        // This replaces any inspector value of _appearFrequency before the first spawn.
        RecomputeAppearFrequency();
    }

    void Update()
    {
    }

    private IEnumerator SpawnMushRegularly()
    {
        while (true)
        {
            // WaitForSeconds runs on scaled time, so while PauseGame holds Time.timeScale at 0 the
            // loop stays suspended here instead of ending.
            yield return new WaitForSeconds(_appearFrequency);
            SpawnMush();
        }
    }

    private void SpawnMush()
    {
        // Counting unusable spawners
        int unusableSpawnerCount = 0;
        // Creating list of available spawners
        List<SpawnerBehaviour> readySpawners = new List<SpawnerBehaviour>();
        foreach (SpawnerBehaviour spawner in _spawners)
        {
            if (spawner.IsReadyToSpawn)
            {
                readySpawners.Add(spawner);
            } 
            else
            {
                unusableSpawnerCount++;
            }
        }
        // Checking if there is enough space or if there are any available spawners
        if (unusableSpawnerCount >= _maxSimultaneousObjects || readySpawners.Count == 0)
        {
            // Spawners that are not ready count as occupied slots. With the default limit of 10,
            // ten busy spawners block spawning, and so does having no spawner ready.
            return;
        }
        // Pickup up a random spawner from the list
        int randomSpawnIndex = Random.Range(0, readySpawners.Count);
        // Random.Range with ints returns 0 to 99, so with _trapChance at 20 the values 0 to 19
        // give a trap, a 20 in 100 chance.
        bool isTrap = (Random.Range(0, 100) < _trapChance);
        readySpawners[randomSpawnIndex].Spawn(isTrap, _disappearTime);
    }

    public void StopSpawnCoroutine() 
    {
        if (_spawnCoroutine != null) 
        {
            StopCoroutine(_spawnCoroutine);
            // Clearing the handle lets StartSpawnCoroutine start a new loop later.
            _spawnCoroutine = null;
        }
    }

    public void StartGame()
    {
        _gameRunning = true;
        Time.timeScale = 1;
        // Because the handle is kept after a pause, resuming through StartGame does not start a
        // second loop.
        StartSpawnCoroutine();
        _sessionTimer.Launch();
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        List<GameObject> mushrooms = new List<GameObject>();
        mushrooms.AddRange(GameObject.FindGameObjectsWithTag("Mushroom"));
        mushrooms.AddRange(GameObject.FindGameObjectsWithTag("Flower"));
        foreach (GameObject mush in mushrooms)
        {
            Destroy(mush);
        }
        _gameRunning = false;
    }

    public void StartSpawnCoroutine()
    {
        // This does nothing before StartGame sets _gameRunning, and it never starts a second loop.
        if (_gameRunning && _spawnCoroutine == null)
        {
            _spawnCoroutine = StartCoroutine(SpawnMushRegularly());
        }
    }

    public void RecomputeAppearFrequency()
    {
        _appearFrequency = Variables.DisappearTime / Variables.SimultaneousObjects;
    }
}
