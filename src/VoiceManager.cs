/*
 * Moves the local player between Photon Voice interest groups. It sets both the group the player
 * hears (GlobalInterestGroup) and the group the recorder sends to. AnnouncerVoice switches both to
 * group 0 and later restores the remembered interestGroupID.
 */
using Photon.Pun;
using Photon.Realtime;
using Photon.Voice.Unity;
using UnityEngine;

public class VoiceManager : IXTELIXSingleton<VoiceManager>
{
    #region variables

    //All of our Groups (Non-booth zone)
    public enum InterestGroups { Default = 1, BOOTH_ZONE_START = 100 }

    public Recorder recorder;

    public VoiceConnection voiceConnection;

    /// <summary>
    /// The remembered group that AnnouncerVoice restores after an announcement.
    /// </summary>
    public byte interestGroupID = 1;

    public bool isInBooth = false;

    #endregion

    public void JoinInterestGroup(byte _interestGroupID, bool _isInBooth)
    {

        voiceConnection.Client.GlobalInterestGroup = _interestGroupID;
        recorder.InterestGroup = _interestGroupID;
        // Stored here so the group survives an announcer switch.
        interestGroupID = _interestGroupID;
        isInBooth = _isInBooth;

        print("Voice Manager=>Changed Voice Group: " + _interestGroupID);

    }

    public bool AnnouncerVoice(bool isPlaying)
    {
        if (isPlaying)
        {
            // Returns true only if a switch happened. A second start or stop in a row returns
            // false and changes nothing.
            if (recorder.InterestGroup != 0)
            {
                voiceConnection.Client.GlobalInterestGroup = 0;
                recorder.InterestGroup = 0;
                print("Voice Manager=>Announcer: " + isPlaying);
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if(recorder.InterestGroup == 0)
            {
                voiceConnection.Client.GlobalInterestGroup = interestGroupID;
                recorder.InterestGroup = interestGroupID;
                print("Voice Manager=>Announcer: " + isPlaying);
                return true;
            }
            else
            {
                return false;
            }
            
        }


    }
}
