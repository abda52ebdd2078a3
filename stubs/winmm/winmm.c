/*
 * Stand-in for the winmm.dll MIDI device functions that NAudio.Midi calls (MidiOut, MidiIn).
 * This machine has no Windows MIDI device: here there is one output device, "Genkhord MIDI
 * log". Every message sent to the output is appended, as hex bytes on one line, to the file
 * named by the environment variable GENKHORD_MIDI_LOG (when it is set), so a run shows what
 * was played. When the environment variable GENKHORD_MIDI_IN names a file, there is also one
 * input device, "Genkhord MIDI file": after midiInStart it delivers the file's messages (one a
 * line, hex bytes, as the log writes them) to the callback given to midiInOpen, 100 ms apart;
 * else there is no input device. Mono maps winmm.dll to this library (NAudio.Midi.dll.config).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <pthread.h>
#include <unistd.h>
#include <time.h>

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

static const char *input_name = "Genkhord MIDI file";
static const char *input_file(void)
{
    const char *path = getenv("GENKHORD_MIDI_IN");
    return path != NULL && *path ? path : NULL;
}

int midiInGetNumDevs(void) { return input_file() ? 1 : 0; }

/* caps: MIDIINCAPS, 44 bytes with an 8-bit name, 76 with a UTF-16 name (size tells which) */
int midiInGetDevCaps(intptr_t id, unsigned char *caps, int size)
{
    if (id != 0 || !input_file()) return MMSYSERR_BADDEVICEID;
    memset(caps, 0, size);
    int wide = size >= 76;
    for (int i = 0; input_name[i] && i < 31; i++) {
        if (wide) caps[8 + i * 2] = input_name[i]; else caps[8 + i] = input_name[i];
    }
    return MMSYSERR_NOERROR;
}

#define MIM_DATA 0x3C3
typedef void (*midi_in_callback)(void *handle, unsigned int msg, intptr_t instance, intptr_t param1, intptr_t param2);
static struct {
    midi_in_callback callback;
    intptr_t instance;
    pthread_t thread;
    volatile int running, started;
} input;

static void *deliver(void *unused)
{
    FILE *f = fopen(input_file(), "r");
    if (f == NULL) return NULL;
    struct timespec t0, t;
    clock_gettime(CLOCK_MONOTONIC, &t0);
    char line[256];
    while (input.running && fgets(line, sizeof line, f)) {
        unsigned int b[3] = { 0, 0, 0 };
        if (sscanf(line, "%x %x %x", &b[0], &b[1], &b[2]) < 1) continue;
        usleep(100000);
        if (!input.running) break;
        clock_gettime(CLOCK_MONOTONIC, &t);
        intptr_t ms = (t.tv_sec - t0.tv_sec) * 1000 + (t.tv_nsec - t0.tv_nsec) / 1000000;
        input.callback(&input, MIM_DATA, input.instance, (intptr_t)((b[0] & 0xff) | (b[1] & 0x7f) << 8 | (b[2] & 0x7f) << 16), ms);
    }
    fclose(f);
    return NULL;
}

int midiInOpen(void **handle, intptr_t id, void *callback, intptr_t instance, int flags)
{
    if (id != 0 || !input_file()) return MMSYSERR_BADDEVICEID;
    input.callback = (midi_in_callback)callback;
    input.instance = instance;
    *handle = &input;
    return MMSYSERR_NOERROR;
}

int midiInStart(void *handle)
{
    if (handle != &input) return MMSYSERR_INVALHANDLE;
    if (input.started) return MMSYSERR_NOERROR;
    input.running = input.started = 1;
    pthread_create(&input.thread, NULL, deliver, NULL);
    return MMSYSERR_NOERROR;
}

int midiInClose(void *handle)
{
    if (handle != &input) return MMSYSERR_INVALHANDLE;
    input.running = 0;
    if (input.started) pthread_join(input.thread, NULL);
    input.started = 0;
    return MMSYSERR_NOERROR;
}
