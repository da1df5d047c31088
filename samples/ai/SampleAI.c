/* Sample robot AI: drives around, turns away from walls and traps, collects on a gem
   colour, heads for the deposit box when loaded and the game gives its position, deposits on the
   box colour and asks to teleport after TELEPORT_SECONDS.
   Build: gcc -shared -fPIC -o SampleAI.dll SampleAI.c -lm (Windows: cl /LD SampleAI.c). */
#include <math.h>
#include <stdio.h>

#ifdef _WIN32
#define AI_EXPORT __declspec(dllexport)
#else
#define AI_EXPORT
#endif

#define AI_MAX_SENSORS 32
#define AI_DEBUG_SIZE 1024

typedef struct
{
    int Time;
    int World;
    int SensorCount;
    int SensorID[AI_MAX_SENSORS];
    int Sensor[AI_MAX_SENSORS];
    int PoseValid;
    int PositionX;
    int PositionY;
    int Heading;
    int OpponentValid;
    int OpponentX;
    int OpponentY;
    int SuperObjX;
    int SuperObjY;
} AI_Input;

typedef struct
{
    int LeftSpeed;
    int RightSpeed;
    int Action;
    int Teleport;
    char Debug[AI_DEBUG_SIZE];
} AI_Output;

enum
{
    US_FRONT = 25,
    US_LEFT = 26,
    US_RIGHT = 27,
    COLOR_LEFT_R = 28,
    COLOR_RIGHT_R = 31
};

enum
{
    ACTION_NONE = 0,
    ACTION_COLLECT = 1,
    ACTION_DEPOSIT = 2
};

enum
{
    DRIVE,
    COLLECT,
    DEPOSIT,
    LEAVE
};

#define SPEED 40
#define WALL_FRONT 20
#define WALL_SIDE 10
#define MAX_LOAD 6
#define COLLECT_SECONDS 1
#define DEPOSIT_SECONDS 3
#define LEAVE_SECONDS 2
#define TELEPORT_SECONDS 180
#define BOX_X 120
#define BOX_Y 162

static const char *phase_names[] = { "drive", "collect", "deposit", "leave" };
static int phase = DRIVE;
static int phase_start = 0;
static int loaded = 0;
static int last_time = -1;
static int last_collect = -100;

static int sensor(const AI_Input *in, int id, int missing)
{
    int i;

    for (i = 0; i < in->SensorCount && i < AI_MAX_SENSORS; i++)
    {
        if (in->SensorID[i] == id)
        {
            return in->Sensor[i];
        }
    }
    return missing;
}

static int is_box(int r, int g, int b)
{
    return r > 200 && g < 60 && b < 60;
}

static int is_gem(int r, int g, int b)
{
    return is_box(r, g, b) || (g > 180 && r < 100 && b < 100) || (b > 180 && r < 100 && g < 100);
}

static int is_trap(int r, int g, int b)
{
    return r < 70 && g < 70 && b < 70;
}

static void start(int next, int time)
{
    phase = next;
    phase_start = time;
}

AI_EXPORT void AI_Run(const AI_Input *in, AI_Output *out)
{
    int front = sensor(in, US_FRONT, 255);
    int left = sensor(in, US_LEFT, 255);
    int right = sensor(in, US_RIGHT, 255);
    int lr = sensor(in, COLOR_LEFT_R, 0), lg = sensor(in, COLOR_LEFT_R + 1, 0), lb = sensor(in, COLOR_LEFT_R + 2, 0);
    int rr = sensor(in, COLOR_RIGHT_R, 0), rg = sensor(in, COLOR_RIGHT_R + 1, 0), rb = sensor(in, COLOR_RIGHT_R + 2, 0);

    if (in->Time < last_time)
    {
        phase = DRIVE;
        loaded = 0;
        last_collect = -100;
    }
    last_time = in->Time;

    if (phase == COLLECT && in->Time - phase_start >= COLLECT_SECONDS)
    {
        loaded++;
        last_collect = in->Time;
        start(DRIVE, in->Time);
    }
    else if (phase == DEPOSIT && in->Time - phase_start >= DEPOSIT_SECONDS)
    {
        loaded = 0;
        start(LEAVE, in->Time);
    }
    else if (phase == LEAVE && in->Time - phase_start >= LEAVE_SECONDS)
    {
        start(DRIVE, in->Time);
    }

    if (phase == DRIVE)
    {
        if (loaded > 0 && is_box(lr, lg, lb) && is_box(rr, rg, rb))
        {
            start(DEPOSIT, in->Time);
        }
        else if (loaded < MAX_LOAD && in->Time - last_collect > COLLECT_SECONDS && (is_gem(lr, lg, lb) || is_gem(rr, rg, rb)))
        {
            start(COLLECT, in->Time);
        }
    }

    out->Action = ACTION_NONE;
    out->LeftSpeed = 0;
    out->RightSpeed = 0;
    if (phase == COLLECT)
    {
        out->Action = ACTION_COLLECT;
    }
    else if (phase == DEPOSIT)
    {
        out->Action = ACTION_DEPOSIT;
    }
    else if (phase == LEAVE)
    {
        out->LeftSpeed = -SPEED;
        out->RightSpeed = SPEED / 2;
    }
    else if (is_trap(lr, lg, lb) || is_trap(rr, rg, rb))
    {
        out->LeftSpeed = -SPEED;
        out->RightSpeed = -SPEED / 4;
    }
    else if (front < WALL_FRONT)
    {
        out->LeftSpeed = left > right ? -SPEED : SPEED;
        out->RightSpeed = -out->LeftSpeed;
    }
    else if (left < WALL_SIDE || right < WALL_SIDE)
    {
        out->LeftSpeed = left < right ? SPEED : SPEED / 4;
        out->RightSpeed = left < right ? SPEED / 4 : SPEED;
    }
    else if (loaded >= MAX_LOAD / 2 && in->PoseValid)
    {
        int turn = (int)(atan2(in->PositionX - BOX_X, BOX_Y - in->PositionY) * 180 / 3.14159) - in->Heading;
        turn = ((turn % 360) + 540) % 360 - 180;
        out->LeftSpeed = turn > 10 ? -SPEED / 2 : SPEED;
        out->RightSpeed = turn < -10 ? -SPEED / 2 : SPEED;
    }
    else
    {
        out->LeftSpeed = SPEED;
        out->RightSpeed = SPEED;
    }
    out->Teleport = in->World == 0 && in->Time >= TELEPORT_SECONDS ? 1 : 0;

    snprintf(out->Debug, AI_DEBUG_SIZE,
        "time %d  world %d\nphase %s  loaded %d\nfront %d  left %d  right %d\n"
        "colour L %d,%d,%d  R %d,%d,%d\nposition %s %d,%d  heading %d\n"
        "speed %d,%d  action %d  teleport %d\n",
        in->Time, in->World, phase_names[phase], loaded, front, left, right,
        lr, lg, lb, rr, rg, rb, in->PoseValid ? "" : "(none)", in->PositionX, in->PositionY, in->Heading,
        out->LeftSpeed, out->RightSpeed, out->Action, out->Teleport);
}
