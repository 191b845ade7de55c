/*
 * Shows or hides each scheduled item's button depending on whether its month, day, hour and minute
 * have been reached in the Eastern Standard Time zone. The check runs once when the component is
 * enabled, then every five seconds from a coroutine until disabling stops it and clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Photon.Pun;

public class ScheduleManager : MonoBehaviour
{
    public List<ScheduleItem> scheduleItems = new List<ScheduleItem>();

    Coroutine CheckTimeCo;
    bool bRunning;
    private void OnEnable()
    {
        CheckTimes();
        // bRunning must be true before the coroutine starts, or its loop exits on the first test.
        bRunning = true;
        CheckTimeCo = StartCoroutine(ContinuousTimeCheck());
    }

    private void OnDisable()
    {
        if (CheckTimeCo != null)
        {
            StopCoroutine(CheckTimeCo);
            CheckTimeCo = null;
            bRunning = false;
        }
    }

    IEnumerator ContinuousTimeCheck()
    {
        while (bRunning)
        {
            yield return new WaitForSeconds(5);
            CheckTimes();
        }

    }
    /// <summary>
    /// Year is ignored. The tests compare fields from month down to minute; e.g. an item at 3/10
    /// 9:00 checked on March 10 at 9:30 fails the first three tests and passes the last, so its
    /// button is shown.
    /// </summary>
    void CheckTimes()
    {
        for (int i = 0; i < scheduleItems.Count; i++)
        {
            TimeZoneInfo easternZone = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            DateTime easternTime = TimeZoneInfo.ConvertTime(DateTime.Now, easternZone);

            if (scheduleItems[i].month < easternTime.Month)
            {
                scheduleItems[i].ItemButton.SetActive(true);
                continue;

            }
            else if (scheduleItems[i].month <= easternTime.Month && scheduleItems[i].day < easternTime.Day)
            {
                scheduleItems[i].ItemButton.SetActive(true);
                continue;
            }
            else if (scheduleItems[i].month <= easternTime.Month && scheduleItems[i].day <= easternTime.Day && scheduleItems[i].hour < easternTime.Hour)
            {
                scheduleItems[i].ItemButton.SetActive(true);
                continue;
            }
            else if (scheduleItems[i].month <= easternTime.Month && scheduleItems[i].day <= easternTime.Day && scheduleItems[i].hour <= easternTime.Hour && scheduleItems[i].minute <= easternTime.Minute)
            {
                scheduleItems[i].ItemButton.SetActive(true);
                continue;
            }

            // Reached only when none of the four tests passed.
            scheduleItems[i].ItemButton.SetActive(false);
        }
    }
}
