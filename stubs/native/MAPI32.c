/*
 * Stand-in for the mail system behind Simple MAPI (MAPI32.DLL), the user's mail client on Windows.
 * It accepts a logon, and it "sends" a message by writing it as one text file (recipients,
 * subject, attachments, then the body) into the user's sent-mail folder,
 * $XDG_DATA_HOME/CallaTor Sent Mail (~/.local/share/CallaTor Sent Mail when XDG_DATA_HOME is
 * unset). A message without a recipient is refused with MAPI_E_INVALID_RECIPS, a recipient of
 * no known class with MAPI_E_BAD_RECIPTYPE, and an attachment that cannot be read with
 * MAPI_E_ATTACHMENT_NOT_FOUND. Built as libMAPI32.so; CallaTorSoftPhone.exe.config maps
 * MAPI32.DLL to it. The records follow the layout that Mapi32.cs declares (ULONG is 32 bits).
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2
#define MAPI_E_ATTACHMENT_NOT_FOUND 11
#define MAPI_E_BAD_RECIPTYPE 15
#define MAPI_E_INVALID_RECIPS 25

typedef struct {
	uint32_t reserved, recipClass;
	char *name, *address;
	uint32_t eIDSize;
	void *entryID;
} MapiRecipDesc;

typedef struct {
	uint32_t reserved, flags;
	int32_t position;
	char *pathName, *fileName;
	void *fileType;
} MapiFileDesc;

typedef struct {
	uint32_t reserved;
	char *subject, *noteText, *messageType, *dateReceived, *conversationID;
	uint32_t flags;
	MapiRecipDesc *originator;
	uint32_t recipCount;
	MapiRecipDesc *recips;
	uint32_t fileCount;
	MapiFileDesc *files;
} MapiMessage;

static uintptr_t lastSession = 0;
static unsigned int sent = 0;

uint32_t MAPILogon(void *hwnd, const char *profileName, const char *password, uint32_t flags, uint32_t reserved, uintptr_t *session)
{
	(void)hwnd; (void)profileName; (void)password; (void)flags; (void)reserved;
	*session = ++lastSession;
	return SUCCESS_SUCCESS;
}

uint32_t MAPILogoff(uintptr_t session, void *hwnd, uint32_t flags, uint32_t reserved)
{
	(void)session; (void)hwnd; (void)flags; (void)reserved;
	return SUCCESS_SUCCESS;
}

/* Makes each missing folder of the path, as mkdir -p does. */
static int makeFolders(char *path)
{
	for (char *p = path + 1; ; p++) {
		if (*p == '/' || *p == '\0') {
			char c = *p;
			*p = '\0';
			int failed = mkdir(path, 0700) != 0 && errno != EEXIST;
			*p = c;
			if (failed) return 0;
			if (c == '\0') return 1;
		}
	}
}

uint32_t MAPISendMail(uintptr_t session, void *hwnd, MapiMessage *message, uint32_t flags, uint32_t reserved)
{
	static const char *classes[] = { "From", "To", "Cc", "Bcc" };
	char folder[4096], file[4200];
	(void)session; (void)hwnd; (void)flags; (void)reserved;

	if (message->recipCount == 0) return MAPI_E_INVALID_RECIPS;
	for (uint32_t i = 0; i < message->recipCount; i++)
		if (message->recips[i].recipClass < 1 || message->recips[i].recipClass > 3) return MAPI_E_BAD_RECIPTYPE;
	for (uint32_t i = 0; i < message->fileCount; i++)
		if (access(message->files[i].pathName, R_OK) != 0) return MAPI_E_ATTACHMENT_NOT_FOUND;

	const char *data = getenv("XDG_DATA_HOME");
	if (data != NULL && data[0] == '/')
		snprintf(folder, sizeof folder, "%s/CallaTor Sent Mail", data);
	else
		snprintf(folder, sizeof folder, "%s/.local/share/CallaTor Sent Mail", getenv("HOME") ? getenv("HOME") : "");
	if (!makeFolders(folder)) return MAPI_E_FAILURE;
	snprintf(file, sizeof file, "%s/%ld-%d-%u.txt", folder, (long)time(NULL), (int)getpid(), ++sent);
	FILE *out = fopen(file, "w");
	if (out == NULL) return MAPI_E_FAILURE;

	for (uint32_t i = 0; i < message->recipCount; i++) {
		MapiRecipDesc *r = &message->recips[i];
		/* A MAPI address is "TYPE:address"; the type is not part of the mail address. */
		const char *address = r->address != NULL ? r->address : r->name;
		const char *colon = address != NULL ? strchr(address, ':') : NULL;
		fprintf(out, "%s: %s <%s>\n", classes[r->recipClass], r->name ? r->name : "", colon ? colon + 1 : (address ? address : ""));
	}
	fprintf(out, "Subject: %s\n", message->subject ? message->subject : "");
	for (uint32_t i = 0; i < message->fileCount; i++)
		fprintf(out, "Attachment: %s\n", message->files[i].pathName);
	fprintf(out, "\n%s", message->noteText ? message->noteText : "");
	return fclose(out) == 0 ? SUCCESS_SUCCESS : MAPI_E_FAILURE;
}
