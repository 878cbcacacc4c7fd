/*
 * Declares callback signatures for per-channel events: ring, silence, play end, record end,
 * text-to-speech file end and raw data, each taking the channel number first.
 */
using System;
namespace torvaNex;

public delegate void Ring_EvtDelegate(int channel, int eventParam, int eventData);

public delegate void Silence_EvtDelegate(int channel, int eventParam, int eventData);

public delegate void PlayEnd_EvtDelegate(int channel, int playHandle, int result, int reason, int extra);

public delegate void RecEnd_EvtDelegate(int channel, string fileName, int duration, int result, int reason, string callerNumber, string calledNumber);

public delegate void Tts2FileSynthEnd_EvtDelegate(int channel, int result, string fileName);

/// <summary>
/// Data comes as a raw pointer sized by length, so a handler must marshal it to read it.
/// </summary>
public delegate void ecrec_data_EvtDelegate(int channel, int length, IntPtr data);
