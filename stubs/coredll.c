// Stand-in for the part of coredll.dll, Windows CE's system library, that NetAPI calls: message
// queues and power notifications, registry change notification, and three window calls. It keeps
// no windows of its own, so FindWindow and GetCapture find none and ShowWindow shows none.
// SetSystemPowerState changes the stand-in's power state and tells every queue that asked for
// power notifications: that is how a caller, or a test, puts the device to sleep and wakes it.
#include <ctype.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

typedef int BOOL;
typedef uint32_t DWORD;

#define INFINITE 0xFFFFFFFF
#define PBT_TRANSITION 1
#define PBT_RESUME 2
#define POWER_STATE_ON 0x00010000
#define POWER_STATE_SUSPEND 0x00200000

// ---- Message queues ----

typedef struct
{
	DWORD dwSize;
	DWORD dwFlags;
	DWORD dwMaxMessages;
	DWORD cbMaxMessage;
	BOOL bReadAccess;
} MSGQUEUEOPTIONS;

// A queue holds this many messages at most; a message posted to a full queue is lost.
#define QUEUE_LENGTH 16

typedef struct
{
	pthread_mutex_t lock;
	pthread_cond_t posted;
	DWORD maxMessage;
	char *messages;
	DWORD sizes[QUEUE_LENGTH];
	int first;
	int count;
} Queue;

// The stand-in's queues are unnamed, so the name is not used.
Queue *CreateMsgQueue(const uint16_t *name, MSGQUEUEOPTIONS *options)
{
	Queue *queue = calloc(1, sizeof(Queue));
	pthread_mutex_init(&queue->lock, NULL);
	pthread_cond_init(&queue->posted, NULL);
	queue->maxMessage = options->cbMaxMessage;
	queue->messages = malloc(QUEUE_LENGTH * queue->maxMessage);
	return queue;
}

static void Post(Queue *queue, const void *message, DWORD size)
{
	pthread_mutex_lock(&queue->lock);
	if (queue->count < QUEUE_LENGTH)
	{
		int slot = (queue->first + queue->count++) % QUEUE_LENGTH;
		queue->sizes[slot] = size < queue->maxMessage ? size : queue->maxMessage;
		memcpy(queue->messages + slot * queue->maxMessage, message, queue->sizes[slot]);
		pthread_cond_signal(&queue->posted);
	}
	pthread_mutex_unlock(&queue->lock);
}

// Waits up to timeout milliseconds for a message; returns false when none came.
BOOL ReadMsgQueue(Queue *queue, void *buffer, DWORD bufferSize, DWORD *bytesRead, DWORD timeout, DWORD *flags)
{
	struct timespec until;
	clock_gettime(CLOCK_REALTIME, &until);
	until.tv_sec += timeout / 1000;
	until.tv_nsec += (timeout % 1000) * 1000000L;
	if (until.tv_nsec >= 1000000000L)
	{
		until.tv_sec++;
		until.tv_nsec -= 1000000000L;
	}

	pthread_mutex_lock(&queue->lock);
	int waiting = 0;
	while (!queue->count && !waiting)
		waiting = timeout == INFINITE ? pthread_cond_wait(&queue->posted, &queue->lock) : pthread_cond_timedwait(&queue->posted, &queue->lock, &until);
	BOOL read = queue->count > 0;
	if (read)
	{
		DWORD size = queue->sizes[queue->first];
		*bytesRead = size < bufferSize ? size : bufferSize;
		memcpy(buffer, queue->messages + queue->first * queue->maxMessage, *bytesRead);
		*flags = 0;
		queue->first = (queue->first + 1) % QUEUE_LENGTH;
		queue->count--;
	}
	pthread_mutex_unlock(&queue->lock);
	return read;
}

BOOL CloseMsgQueue(Queue *queue)
{
	pthread_cond_destroy(&queue->posted);
	pthread_mutex_destroy(&queue->lock);
	free(queue->messages);
	free(queue);
	return 1;
}

// ---- Power notifications ----

typedef struct Request
{
	Queue *queue;
	DWORD flags;
	struct Request *next;
} Request;

static pthread_mutex_t requestsLock = PTHREAD_MUTEX_INITIALIZER;
static Request *requests;
static DWORD powerState = POWER_STATE_ON;

// flags selects the notifications, by their PBT_ bits; POWER_NOTIFY_ALL takes them all.
Request *RequestPowerNotifications(Queue *queue, DWORD flags)
{
	Request *request = calloc(1, sizeof(Request));
	request->queue = queue;
	request->flags = flags;
	pthread_mutex_lock(&requestsLock);
	request->next = requests;
	requests = request;
	pthread_mutex_unlock(&requestsLock);
	return request;
}

BOOL StopPowerNotifications(Request *request)
{
	pthread_mutex_lock(&requestsLock);
	Request **link = &requests;
	while (*link && *link != request)
		link = &(*link)->next;
	if (*link)
		*link = request->next;
	pthread_mutex_unlock(&requestsLock);
	free(request);
	return 1;
}

// Posts a POWER_BROADCAST: Message, Flags and Length, and no state name after them.
static void Broadcast(DWORD message, DWORD flags)
{
	DWORD powerBroadcast[3] = { message, flags, 0 };
	for (Request *request = requests; request; request = request->next)
		if (request->flags & message)
			Post(request->queue, powerBroadcast, sizeof powerBroadcast);
}

// The stand-in takes the state from its flags; a state name is not looked up.
DWORD SetSystemPowerState(const uint16_t *name, DWORD flags, DWORD options)
{
	pthread_mutex_lock(&requestsLock);
	if ((powerState & POWER_STATE_SUSPEND) && !(flags & POWER_STATE_SUSPEND))
		Broadcast(PBT_RESUME, 0);
	powerState = flags;
	Broadcast(PBT_TRANSITION, flags);
	pthread_mutex_unlock(&requestsLock);
	return 0;
}

// ---- Registry notification, on Mono's registry store ----

#define HKEY_CURRENT_USER 0x80000001
#define HKEY_LOCAL_MACHINE 0x80000002
#define E_INVALIDARG 0x80070057
#define POLL_INTERVAL 100000 //microseconds

typedef void (*REGISTRYNOTIFYCALLBACK)(void *notify, DWORD userData, const void *data, DWORD size);

typedef struct
{
	pthread_t thread;
	volatile int running;
	char *path;
	char *pattern;
	char *value;
	REGISTRYNOTIFYCALLBACK callback;
	DWORD userData;
} Watch;

// The watched value's element in the key's values.xml, or NULL while the value is not there.
static char *ReadValue(Watch *watch)
{
	FILE *file = fopen(watch->path, "r");
	if (!file)
		return NULL;
	char *text = NULL;
	size_t size = 0;
	getdelim(&text, &size, 0, file);
	fclose(file);

	// The element ends at its own "/>" or at the first "</value>".
	char *value = text ? strstr(text, watch->pattern) : NULL;
	if (value)
	{
		char *close = strchr(value, '>');
		char *end = close && close[-1] == '/' ? close + 1 : strstr(value, "</value>");
		value = end ? strndup(value, end - value) : strdup(value);
	}
	free(text);
	return value;
}

static void *Poll(void *argument)
{
	Watch *watch = argument;
	while (watch->running)
	{
		usleep(POLL_INTERVAL);
		char *value = ReadValue(watch);
		if (value ? !watch->value || strcmp(value, watch->value) : watch->value != NULL)
			watch->callback(watch, watch->userData, NULL, 0);
		free(watch->value);
		watch->value = value;
	}
	return NULL;
}

intptr_t RegistryNotifyCallback(uintptr_t key, const char *subKey, const char *valueName, REGISTRYNOTIFYCALLBACK callback,
	DWORD userData, const void *condition, Watch **notify)
{
	// Mono keeps HKEY_CURRENT_USER and HKEY_LOCAL_MACHINE in these folders, one folder a key,
	// named in lower case, with the key's values in values.xml.
	char root[256];
	if (key == HKEY_CURRENT_USER)
		snprintf(root, sizeof root, "%s/.mono/registry/CurrentUser", getenv("HOME"));
	else if (key == HKEY_LOCAL_MACHINE)
		snprintf(root, sizeof root, "/etc/mono/registry/LocalMachine");
	else
		return E_INVALIDARG;

	Watch *watch = calloc(1, sizeof(Watch));
	size_t length = strlen(root) + strlen(subKey) + 16;
	watch->path = malloc(length);
	int end = snprintf(watch->path, length, "%s/", root);
	for (const char *c = subKey; *c; c++)
		watch->path[end++] = *c == '\\' ? '/' : tolower((unsigned char)*c);
	strcpy(watch->path + end, "/values.xml");
	watch->pattern = malloc(strlen(valueName) + 16);
	sprintf(watch->pattern, "<value name=\"%s\"", valueName);
	watch->callback = callback;
	watch->userData = userData;
	watch->value = ReadValue(watch);
	watch->running = 1;
	pthread_create(&watch->thread, NULL, Poll, watch);
	*notify = watch;
	return 0;
}

intptr_t RegistryCloseNotification(Watch *watch)
{
	watch->running = 0;
	pthread_join(watch->thread, NULL);
	free(watch->path);
	free(watch->pattern);
	free(watch->value);
	free(watch);
	return 0;
}

// ---- Windows ----

void *FindWindow(const char *className, const char *windowName) { return NULL; }
void *GetCapture(void) { return NULL; }
BOOL ShowWindow(void *window, int command) { return 0; }
