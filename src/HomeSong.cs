/*
 * Builds up a song by unmuting child AudioSources as the player collects items, adding one more
 * instrument per two items.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeSong : MonoBehaviour
{
    public Player player;
    private bool isSongActive;
    private float currentSongVolume;
    AudioSource[] instruments;
    List<bool> activeInstruments = new List<bool>();
    // Start is called before the first frame update
    void Start()
    {
        // activeInstruments gets one entry per source found here, so both collections share
        // indices.
        instruments = GetComponentsInChildren<AudioSource>();

        for (int i = 0; i < instruments.Length; i++)
        {
            activeInstruments.Add(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < activeInstruments.Count; i++)
        {
            // Integer division: 3 items gives 3/2 = 1, so instruments 0 and 1 play, and with 0
            // items instrument 0 still plays.
            if (i <= player.numItemsCollected / 2)
                activeInstruments[i] = true;
            else
                activeInstruments[i] = false;
        }

        for (int i = 0; i < activeInstruments.Count; i++)
        {
            if (activeInstruments[i] == true)
                instruments[i].mute = false;
            else
                instruments[i].mute = true;
        }

    }
}
