/*
 * Keeps play statistics in a GameData object saved as JSON at path through JsonPersistentHelper:
 * win and lose counts for each level, and named event counters. The singleton is created on first
 * use, and path is not set here. Every query and update first reloads GameData from disk, so any
 * change held only in memory is replaced. Every update ends with Save.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager
{
    /// <summary>
    /// Set by callers; every load and save reads it.
    /// </summary>
    public string path;
    private static DataManager instance;
    public static DataManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DataManager();
            }
            return instance;
        }
    }
    public GameData GameData;
    /// <summary>
    /// Replaces GameData with what is loaded from path, dropping any unsaved changes.
    /// </summary>
    public void GetData()
    {
        GameData = JsonPersistentHelper.Load<GameData>(path);
    }
    public void Save()
    {
        JsonPersistentHelper.Save<GameData>(path, GameData);
    }
    /// <summary>
    /// Zeroes only the per-session counters; the lifetime Count of each event is kept.
    /// </summary>
    public void ClearAllCountPerSession()
    {
        GetData();
        foreach(EventCount ec in GameData.EventCounts)
        {
            ec.CountPerSession = 0;
        }
        Save();
    }
    /// <summary>
    /// Returns the highest level that has a record, or 0 when no level has been played.
    /// </summary>
    public int GetMaxLevel()
    {
        int maxLevel = 0;
        GetData();
        foreach (Levels l in GameData.Levels)
        {
            if (l.Level > maxLevel)
            {
                maxLevel = l.Level;
            }
        }
        return maxLevel;
    }
    /// <summary>
    /// A level with no record gives 0 for both wins and losses.
    /// </summary>
    public int GetWinLoseCount(bool win,int number)
    {
        GetData();
        foreach(Levels l in GameData.Levels)
        {
            if(l.Level == number)
            {
                if (win)
                { return l.WinCount; }
                else
                { return l.LoseCount; }
            }
        }
        return 0;
    }
    /// <summary>
    /// Finds the level's record or creates one, so the first result for a level produces a record
    /// with a count of 1 on that side.
    /// </summary>
    public void WinLoseLevel(bool win,int number)
    {
        GetData();
        Levels level = null;
        foreach(Levels l in GameData.Levels)
        {
            if(l.Level == number)
            {
                level = l;
                break;
            }
        }
        if(level==null)
        {
            level = new Levels();
            level.Level = number;
            if (win)
                level.WinCount++;
            else
                level.LoseCount++;
            GameData.Levels.Add(level);

        }
        else
        {
            if (win)
                level.WinCount++;
            else
                level.LoseCount++;
        }
        Save();
    }
    /// <summary>
    /// Does the same as CountedEvent with the fixed id LevelZero_Start.
    /// </summary>
    public void ZeroStart()
    {
        string evId = "LevelZero_Start";
        GetData();
        EventCount count = null;
        foreach (EventCount e in GameData.EventCounts)
        {
            if (e.Id == evId)
            {
                count = e;
                break;
            }
        }
        if (count == null)
        {
            count = new EventCount();
            count.Id = evId;
            count.Count++;
            count.CountPerSession++;
            GameData.EventCounts.Add(count);
        }
        else
        {
            count.Count++;
            count.CountPerSession++;
        }
        Save();
    }
    /// <summary>
    /// A new id starts with both Count and CountPerSession at 1; an existing one gets both raised
    /// by one.
    /// </summary>
    public void CountedEvent(string eventId)
    {
        GetData();
        EventCount count = null;
        foreach (EventCount e in GameData.EventCounts)
        {
            if (e.Id == eventId)
            {
                count = e;
                break;
            }
        }
        if (count == null)
        {
            count = new EventCount();
            count.Id = eventId;
            count.Count++;
            count.CountPerSession++;
            GameData.EventCounts.Add(count);
        }
        else
        {
            count.Count++;
            count.CountPerSession++;
        }
        Save();
    }
    /// <summary>
    /// Counts First_buy_after_purchase once, and only after at least one Bought_coins event is
    /// stored. CountedEvent reloads and saves the data itself.
    /// </summary>
    public void FirstBuy()
    {
        GetData();
        int boughtCount = 0;
        int firstBuyCount = 0;
        foreach (EventCount e in GameData.EventCounts)
        {
            if (e.Id == "Bought_coins")
            {
                boughtCount++;
            }
        }

        if (boughtCount > 0)
        {
            foreach (EventCount e in GameData.EventCounts)
            {
                if (e.Id == "First_buy_after_purchase")
                {
                    firstBuyCount++;
                }
            }

            if (firstBuyCount <= 0)
            {
                CountedEvent("First_buy_after_purchase");
            }
        }
    }
}
/// <summary>
/// Count is a lifetime total; CountPerSession is reset by ClearAllCountPerSession.
/// </summary>
public class EventCount
{
    public string Id;
    public int Count;
    public int CountPerSession;
}
public class GameData
{
    /// <summary>
    /// Both lists start empty.
    /// </summary>
    public List<Levels> Levels = new List<Levels>();
    public List<EventCount> EventCounts = new List<EventCount>();
}
public class Levels
{
    public int Level;
    public int LoseCount;
    public int WinCount;
}
