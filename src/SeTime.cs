/*
 * Copies the device's local clock into public fields every frame and, once per new hour, assigns a
 * time-of-day state, choosing at random where hour ranges overlap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeTime : MonoBehaviour
{
    /// <summary>
    /// Starts at -1, which no hour equals, so the first Update always assigns a state.
    /// </summary>
    private int lastCheckedHour = -1;
    
    public enum TimeState
    {
        Morning,
        Afternoon,
        Night,
        Sleep
    }

    public int month;
    public int day;
    public DayOfWeek week;
    public int hour;
    public int minute;

    public TimeState currentState;

    void Start()
    {
    }
    
    void Update()
    {
       DateTime now = DateTime.Now;
       month = now.Month;
       day = now.Day;
       week = now.DayOfWeek;
       hour = now.Hour;
       minute = now.Minute;
       
       if (hour != lastCheckedHour)
       {
           UpdateTimeState(DateTime.Now.Hour);
       }
    }
    
    void UpdateTimeState(int hour)
    {
        if (hour == lastCheckedHour) return;
        lastCheckedHour = hour;
        List<TimeState> possibleStates = new List<TimeState>();
        
        // Ranges overlap at hours 2, 9 and 14; for example, hour 9 matches both Morning and Sleep,
        // so either may be chosen.
        if (hour >= 9 && hour < 15) possibleStates.Add(TimeState.Morning);
        if (hour >= 14 && hour < 21) possibleStates.Add(TimeState.Afternoon);
        if (hour >= 21 || hour < 3) possibleStates.Add(TimeState.Night);
        if (hour >= 2 && hour < 10) possibleStates.Add(TimeState.Sleep);
        
        if (possibleStates.Count > 0)
        {
            // Every hour from 0 to 23 matches at least one range, so the list is never empty. The
            // integer overload of Range excludes its upper bound, so the index stays valid.
            int randomIndex = UnityEngine.Random.Range(0, possibleStates.Count);
            currentState = possibleStates[randomIndex];
        }
    }
}
