/*
 * Plays a room video so that its position matches the current US Eastern time. Without a schedule,
 * Awake allows playback and seeks. With a schedule, Update compares the RoomLoader's meeting
 * schedule item against Eastern time each frame, starts playback when the scheduled moment is
 * reached, and then seeks. The bCanPlay and bStartTimeSet flags make each step happen once, and
 * the seek is retried each frame until it succeeds.
 */
using System;
using UnityEngine;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    public bool followSchedule;
    public float minuteOfTheDay;
    private double videoTime;
    private VideoPlayer videoPlayer;
    private bool bCanPlay;
    private bool bStartTimeSet;
    private int adjustedScheduleTime = 5;


    private void Awake()
    {
        videoPlayer = GetComponent<VideoPlayer>();

        //If the isntance should not use the schedule then use the time set in the inspector
        if (!followSchedule)
        {
            bCanPlay = true;
            SetVideoStartTime();
        }
    }


    private void Update()
    {
        //If the video is following a schedule then check the current time to see if it is the correct day/time
        if (!bCanPlay && followSchedule)
        {
            TimeZoneInfo est = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            DateTime estTime = TimeZoneInfo.ConvertTime(DateTime.Now, est);

            ScheduleItem sceheduleToCheck = IXTELIXSingleton<RoomLoader>.Instance.meetingRoomScheduleItem;

            //Check the date and time to determine if the stream should start
            if (sceheduleToCheck.playVideoMonth < estTime.Month)
            {
                bCanPlay = true;
                videoPlayer.Play();
            }
            else if (sceheduleToCheck.playVideoMonth <= estTime.Month && sceheduleToCheck.playVideoDay < estTime.Day)
            {
                bCanPlay = true;
                videoPlayer.Play();
            }
            else if (sceheduleToCheck.playVideoMonth <= estTime.Month && sceheduleToCheck.playVideoDay <= estTime.Day && sceheduleToCheck.playVideoHour < estTime.Hour)
            {
                bCanPlay = true;
                videoPlayer.Play();
            }
            else if (sceheduleToCheck.playVideoMonth <= estTime.Month && sceheduleToCheck.playVideoDay <= estTime.Day && sceheduleToCheck.playVideoHour <= estTime.Hour && sceheduleToCheck.playVideoMinute <= estTime.Minute)
            {
                bCanPlay = true;
                videoPlayer.Play();
            }
        }

        //If its time to stream then set the video start time
        if (bCanPlay && !bStartTimeSet)
        {
            SetVideoStartTime();
        }
    }

    //Grabs the difference between the current time and the time the stream should have started
    private void SetVideoStartTime()
    {
        double vidLength = videoPlayer.length;
        // A length of zero means the clip is not prepared yet, so this returns with bStartTimeSet
        // still false and lets Update try again.
        if (vidLength == 0)
        {
            return;
        }

        TimeZoneInfo est = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
        DateTime estTime = TimeZoneInfo.ConvertTime(DateTime.Now, est);

        // Minutes past the hour become seconds into the clip. At 10:25 Eastern the target is 25 *
        // 60 = 1500 s, and a 1200 s clip is clamped to its end at 1200.
        float currentMinute = estTime.Minute * 60;


        if (currentMinute > vidLength)
        {
            videoPlayer.time = vidLength;
            bStartTimeSet = true;
        }
        else
        {
            videoPlayer.time = currentMinute;
            bStartTimeSet = true;
        }
    }
}
