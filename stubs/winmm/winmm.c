/*
 * Stand-in for the winmm.dll MIDI device functions that NAudio.Midi calls (MidiOut, MidiIn).
 * This machine has no Windows MIDI device: here there is one output device, "Genkhord MIDI
 * log", and no input device. Every message sent to the output is appended, as hex bytes on
 * one line, to the file named by the environment variable GENKHORD_MIDI_LOG (when it is set),
 * so a run shows what was played. Mono maps winmm.dll to this library (NAudio.Midi.dll.config).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define MMSYSERR_NOERROR 0
#define MMSYSERR_BADDEVICEID 2
#define MMSYSERR_INVALHANDLE 5

static const char *device_name = "Genkhord MIDI log";
static int open_handle = 0x4d49; /* the one output's handle */

int midiOutGetNumDevs(void) { return 1; }

/* caps: MIDIOUTCAPS, 52 bytes with an 8-bit name, 84 with a UTF-16 name (size tells which) */
int midiOutGetDevCaps(intptr_t id, unsigned char *caps, int size)
{
    if (id != 0 && id != -1) return MMSYSERR_BADDEVICEID;
    memset(caps, 0, size);
    int wide = size >= 84;
    unsigned char *name = caps + 8;
    for (int i = 0; device_name[i] && i < 31; i++) {
        if (wide) name[i * 2] = device_name[i]; else name[i] = device_name[i];
    }
    unsigned char *rest = caps + 8 + (wide ? 64 : 32);
    rest[0] = 7;       /* wTechnology: MOD_SWSYNTH */
    rest[2] = 32;      /* wVoices */
    rest[4] = 32;      /* wNotes */
    rest[6] = 0xff;    /* wChannelMask: all 16 channels */
    rest[7] = 0xff;
    return MMSYSERR_NOERROR;
}

int midiOutOpen(void **handle, intptr_t id, void *callback, intptr_t instance, int flags)
{
    if (id != 0 && id != -1) return MMSYSERR_BADDEVICEID;
    *handle = &open_handle;
    return MMSYSERR_NOERROR;
}

static int check(void *handle) { return handle == &open_handle ? MMSYSERR_NOERROR : MMSYSERR_INVALHANDLE; }

int midiOutShortMsg(void *handle, int message)
{
    if (check(handle)) return MMSYSERR_INVALHANDLE;
    const char *path = getenv("GENKHORD_MIDI_LOG");
    if (path == NULL || *path == 0) return MMSYSERR_NOERROR;
    FILE *f = fopen(path, "a");
    if (f == NULL) return MMSYSERR_NOERROR;
    int status = message & 0xff;
    int kind = status & 0xf0;
    if (kind == 0xc0 || kind == 0xd0)
        fprintf(f, "%02x %02x\n", status, (message >> 8) & 0x7f);
    else
        fprintf(f, "%02x %02x %02x\n", status, (message >> 8) & 0x7f, (message >> 16) & 0x7f);
    fclose(f);
    return MMSYSERR_NOERROR;
}

int midiOutReset(void *handle) { return check(handle); }
int midiOutClose(void *handle) { return check(handle); }

int midiOutGetVolume(void *handle, uint32_t *volume)
{
    *volume = 0xffffffff;
    return check(handle);
}

int midiInGetNumDevs(void) { return 0; }

int midiInOpen(void **handle, intptr_t id, void *callback, intptr_t instance, int flags)
{
    return MMSYSERR_BADDEVICEID;
}
