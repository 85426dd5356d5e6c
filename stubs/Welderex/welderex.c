/*
 * Stand-in for the SDK's native library "Welderex": it keeps the callbacks that LeadersBoard
 * registers by action ID, and calls the one for an action when the Java side has its answer.
 */
#include <stddef.h>

typedef struct { int Id; const char *Message; } WelderexError;
typedef struct { int ArraySize; void *Array; } WelderexArray;
typedef void (*ObjectFinished)(int success, WelderexError error, void *object);
typedef void (*ArrayFinished)(int success, WelderexError error, WelderexArray array);

#define SLOTS 256

static struct { int id; ObjectFinished callback; } objectCallbacks[SLOTS];
static struct { int id; ArrayFinished callback; } arrayCallbacks[SLOTS];

void setGetObjectFinished(ObjectFinished callback, int uniqueActionID)
{
	int slot = (unsigned)uniqueActionID % SLOTS;
	objectCallbacks[slot].id = uniqueActionID;
	objectCallbacks[slot].callback = callback;
}

void setGetObjectArrayFinished(ArrayFinished callback, int uniqueActionID)
{
	int slot = (unsigned)uniqueActionID % SLOTS;
	arrayCallbacks[slot].id = uniqueActionID;
	arrayCallbacks[slot].callback = callback;
}

/* Returns 1 when a callback was waiting for this action. */
int welderexObjectFinished(int uniqueActionID, int success, int errorId, const char *message, void *object)
{
	int slot = (unsigned)uniqueActionID % SLOTS;
	ObjectFinished callback = objectCallbacks[slot].callback;
	if (callback == NULL || objectCallbacks[slot].id != uniqueActionID)
		return 0;
	objectCallbacks[slot].callback = NULL;
	WelderexError error = { errorId, message };
	callback(success, error, object);
	return 1;
}

int welderexArrayFinished(int uniqueActionID, int success, int errorId, const char *message, int size, void *array)
{
	int slot = (unsigned)uniqueActionID % SLOTS;
	ArrayFinished callback = arrayCallbacks[slot].callback;
	if (callback == NULL || arrayCallbacks[slot].id != uniqueActionID)
		return 0;
	arrayCallbacks[slot].callback = NULL;
	WelderexError error = { errorId, message };
	WelderexArray result = { size, array };
	callback(success, error, result);
	return 1;
}
