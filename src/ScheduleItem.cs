/*
 * Holds a schedule time and a video play time as month, day, hour and minute fields; ItemButton
 * fetches the CHWorldLookAtButton on this object on each read.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using Photon.Pun;

[ExecuteInEditMode]
public class ScheduleItem: MonoBehaviour
{
    public int month;
    public int day;
    public int hour;
    public int minute;

    public int playVideoMonth;
    public int playVideoDay;
    public int playVideoHour;
    public int playVideoMinute;
    public bool updateThis;

    public CHWorldLookAtButton ItemButton { get => GetComponent<CHWorldLookAtButton>(); set => ItemButton = value; }
}
