// Stand-in for API.dll, the native library of the handheld printer, which only the device has.
// It is not the device: it keeps the device's state in memory, one device shared by every
// instance in the process, and writes what the device would print or show to standard output,
// one line each. 0 is success; a failure returns one of the error codes below.
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef int BOOL;

enum
{
	ERR_NO_FORMAT = 1,
	ERR_NO_FILE,
	ERR_EMPTY_FILE,
	ERR_LANGUAGE,
	ERR_RANGE,
	ERR_NO_FONT,
	ERR_NOT_REGISTERED,
	ERR_NOT_ENABLED,
	ERR_NO_CODE,
	ERR_NO_DEVICE,
	ERR_COUNT
};

static const char *errorTexts[ERR_COUNT] =
{
	"Success",
	"No format program is loaded under that alias",
	"File not found",
	"File is empty",
	"Unknown data language",
	"Value out of range",
	"No font is saved under that alias",
	"Application is not registered",
	"Scanner is not enabled",
	"No barcode to decode",
	"No device answers at that I2C address"
};

// Converts between the wide strings (UTF-16) and the narrow ones (UTF-8) that the imports send.
static size_t Convert(const char *to, const char *from, const void *in, size_t inLength, void *out, size_t outLength)
{
	iconv_t cd = iconv_open(to, from);
	char *input = (char *)in, *output = out;
	iconv(cd, &input, &inLength, &output, &outLength);
	iconv_close(cd);
	return output - (char *)out;
}

static char *FromWide(const uint16_t *text)
{
	size_t length = 0;
	while (text[length])
		length++;
	char *result = malloc(3 * length + 1);
	result[Convert("UTF-8", "UTF-16LE", text, 2 * length, result, 3 * length)] = 0;
	return result;
}

static void ToWide(const char *text, uint16_t *buffer, int length)
{
	buffer[Convert("UTF-16LE", "UTF-8", text, strlen(text), buffer, 2 * (length - 1)) / 2] = 0;
}

static int ReadFile(const char *path, char **data, long *size)
{
	FILE *file = fopen(path, "rb");
	if (!file)
		return ERR_NO_FILE;
	fseek(file, 0, SEEK_END);
	*size = ftell(file);
	rewind(file);
	*data = malloc(*size + 1);
	*size = fread(*data, 1, *size, file);
	fclose(file);
	if (*size > 0)
		return 0;
	free(*data);
	return ERR_EMPTY_FILE;
}

// ---- Resources: format programs, images and fonts kept under their aliases ----

enum { FORMAT, IMAGE, FONT };

typedef struct Resource
{
	int kind;
	char *alias;
	char *data;
	long size;
	struct Resource *next;
} Resource;

static Resource *resources;

static Resource **Find(int kind, const char *alias)
{
	Resource **resource = &resources;
	while (*resource && ((*resource)->kind != kind || strcmp((*resource)->alias, alias)))
		resource = &(*resource)->next;
	return resource;
}

static int Keep(int kind, const char *alias, const char *path)
{
	char *data;
	long size;
	int error = ReadFile(path, &data, &size);
	if (error)
		return error;
	Resource **resource = Find(kind, alias);
	if (!*resource)
	{
		*resource = calloc(1, sizeof(Resource));
		(*resource)->kind = kind;
		(*resource)->alias = strdup(alias);
	}
	else
		free((*resource)->data);
	(*resource)->data = data;
	(*resource)->size = size;
	return 0;
}

void *CreateResourcesClass(const char *application) { return &resources; }
void DestroyResourcesClass(void *resourcesApi) { }

int CallLoadLNT(void *resourcesApi, const char *alias, const char *path)
{
	return Keep(FORMAT, alias, path);
}

int CallSaveLNT(void *resourcesApi, const char *alias, const char *path)
{
	Resource *format = *Find(FORMAT, alias);
	if (!format)
		return ERR_NO_FORMAT;
	FILE *file = fopen(path, "wb");
	if (!file)
		return ERR_NO_FILE;
	fwrite(format->data, 1, format->size, file);
	fclose(file);
	return 0;
}

BOOL CallRemoveLNT(void *resourcesApi, const char *alias)
{
	Resource **resource = Find(FORMAT, alias), *format = *resource;
	if (!format)
		return 0;
	*resource = format->next;
	free(format->alias);
	free(format->data);
	free(format);
	return 1;
}

int CallCheckLNT(void *resourcesApi, const char *alias)
{
	return *Find(FORMAT, alias) ? 0 : ERR_NO_FORMAT;
}

int CallValidateLNTFile(void *resourcesApi, const char *path)
{
	char *data;
	long size;
	int error = ReadFile(path, &data, &size);
	if (!error)
		free(data);
	return error;
}

int CallSaveImage(void *resourcesApi, const char *alias, const char *path)
{
	return Keep(IMAGE, alias, path);
}

BOOL CallCheckImage(void *resourcesApi, const char *alias)
{
	return *Find(IMAGE, alias) != NULL;
}

int CallSaveFont(void *resourcesApi, const char *alias, const char *path)
{
	return Keep(FONT, alias, path);
}

int CallCheckFont(void *resourcesApi, const char *alias)
{
	return *Find(FONT, alias) ? 0 : ERR_NO_FONT;
}

int CallGetErrorText(void *resourcesApi, int errorId, char *text, int *written, int length)
{
	if (errorId < 0 || errorId >= ERR_COUNT)
		return ERR_RANGE;
	snprintf(text, length, "%s", errorTexts[errorId]);
	*written = strlen(text);
	return 0;
}

// ---- Printers: Printer1 and Printer2, each with its own settings and status ----

typedef struct
{
	int contrast;
	int energy;
	int labelSense;
	int supplyPosition;
	int dispensePosition;
	int printMargin;
	int supplyLength;
	int warnFieldOffTag;
	int status;
} Printer;

#define PRINTER_DEFAULTS { 16, 0, 5, 0, 0, 0, 0, 0, 0 }

static Printer printers[2] = { PRINTER_DEFAULTS, PRINTER_DEFAULTS };

static const char *diagnosticLabels[] = { "Information", "Checkerboard", "Greyscale", "SerialBarcode", "ParallelBarcode" };

// The light level that the media sensor reads off the label backing.
#define LIGHT_LEVEL 128

// A failed call sets the bit of its error code in Status until ClearError.
static int Fail(Printer *printer, int error)
{
	printer->status |= 1 << error;
	return error;
}

static int IsSensor(int sensor)
{
	return sensor == 1 || sensor == 2 || sensor == 3 || sensor == 5;
}

static void PrintLabel(Printer *printer, const char *source, int quantity, int count, uint16_t **fields)
{
	// The device prints one copy for a quantity of 0.
	printf("Printer%d: %s x%d:", (int)(printer - printers) + 1, source, quantity > 0 ? quantity : 1);
	for (int i = 0; i < count; i++)
	{
		char *field = FromWide(fields[i]);
		printf(" [%s]", field);
		free(field);
	}
	printf("\n");
	fflush(stdout);
}

void *CreatePrinterClass(void) { return &printers[0]; }
void *CreatePrinterClazz(int printerNum) { return printerNum == 0 || printerNum == 1 ? &printers[printerNum] : NULL; }
void DestroyPrinterClass(Printer *printer) { }

int CallPrintByOrderedArray(Printer *printer, const char *alias, int quantity, int count, uint16_t **fields)
{
	if (!*Find(FORMAT, alias))
		return Fail(printer, ERR_NO_FORMAT);
	PrintLabel(printer, alias, quantity, count, fields);
	return 0;
}

int CallPrintFileByOrderedArray(Printer *printer, const char *path, int count, uint16_t **fields)
{
	FILE *file = fopen(path, "rb");
	if (!file)
		return Fail(printer, ERR_NO_FILE);
	fclose(file);
	PrintLabel(printer, path, 1, count, fields);
	return 0;
}

int CallParse(Printer *printer, const char *language, const char *data)
{
	if (strcmp(language, "TPCL") && strcmp(language, "ZPL2"))
		return Fail(printer, ERR_LANGUAGE);
	return 0;
}

int CallCalibrate(Printer *printer, int sensor)
{
	return IsSensor(sensor) ? 0 : Fail(printer, ERR_RANGE);
}

int CallPrintDiagnosticLabel(Printer *printer, int label)
{
	if (label < 1 || label > 5)
		return Fail(printer, ERR_RANGE);
	printf("Printer%d: diagnostic label %s\n", (int)(printer - printers) + 1, diagnosticLabels[label - 1]);
	fflush(stdout);
	return 0;
}

int CallClearError(Printer *printer)
{
	printer->status = 0;
	return 0;
}

int CallVirginReset(Printer *printer)
{
	Printer defaults = PRINTER_DEFAULTS;
	*printer = defaults;
	return 0;
}

int CallGetStatus(Printer *printer) { return printer->status; }
int CallGetPrinterCount(Printer *printer) { return 2; }
int CallFeed(Printer *printer) { return 0; }
int CallIndexToBlack(Printer *printer) { return 0; }
int CallResync(Printer *printer) { return 0; }
int CallAbortError(Printer *printer) { return 0; }
int CallAbortPrintJobs(Printer *printer) { return 0; }
int CallBlackMark(Printer *printer) { return 0; }
int CallCurrentRead(Printer *printer) { return LIGHT_LEVEL; }
int CallOnDemand(Printer *printer) { return 0; }
int CallOnDemandCurrent(Printer *printer) { return LIGHT_LEVEL; }

int CallShowLoadStock(Printer *printer, BOOL modal)
{
	printf("Printer%d: load stock dialog\n", (int)(printer - printers) + 1);
	fflush(stdout);
	return 0;
}

#define SETTING(name, field, valid) \
	int CallGet##name(Printer *printer) { return printer->field; } \
	int CallSet##name(Printer *printer, int value) \
	{ \
		if (!(valid)) \
			return Fail(printer, ERR_RANGE); \
		printer->field = value; \
		return 0; \
	}

SETTING(Contrast, contrast, value >= 0 && value <= 31)
SETTING(Energy, energy, value == 0 || value == 1)
SETTING(LabelSense, labelSense, IsSensor(value))
SETTING(SupplyPosition, supplyPosition, 1)
SETTING(DispensePosition, dispensePosition, 1)
SETTING(PrintMargin, printMargin, 1)
SETTING(SupplyLength, supplyLength, 1)
SETTING(WarnFieldOffTag, warnFieldOffTag, 1)

// ---- Scanner: the general and symbology settings, and the queue of decoded codes ----

enum { GENERAL, CODABAR, CODE128, CODE39, CODE93, D2OF5, GS1, I2OF5, MSI, UPCEAN, PDF417, DATAMATRIX, QRCODE, MAXICODE, BLOCKS };

// The number of int fields in each of ScannerAPI's structs; bit i of a filter is field i.
static const int blockSize[BLOCKS] = { 6, 6, 6, 10, 4, 4, 6, 7, 7, 20, 3, 3, 3, 1 };

// The fields that turn a symbology on, which DisableAllBarcodes clears.
static const int enableFields[BLOCKS] = { 0, 0x01, 0x01, 0x01, 0x01, 0x01, 0x37, 0x01, 0x01, 0x3F, 0x03, 0x01, 0x05, 0x01 };

static const int defaults[BLOCKS][20] =
{
	{ 1, 3000, 0, 1, 0, 0 },
	{ 0, 0, 5, 55, 0, 0 },
	{ 1, 1, 0, 0, 1, 55 },
	{ 1, 0, 0, 0, 0, 2, 55, 0, 0, 0 },
	{ 0, 0, 4, 55 },
	{ 0, 0, 12, 0 },
	{ 1, 1, 1, 0, 0, 0 },
	{ 1, 0, 14, 0, 0, 0, 0 },
	{ 0, 0, 4, 55, 0, 1, 0 },
	{ 1, 1, 0, 1, 1, 0, 0, 10, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 1, 0 },
	{ 1, 0, 0 },
	{ 1, 0, 0 },
	{ 1, 0, 0 },
	{ 0 }
};

static int settings[BLOCKS][20];

typedef struct Code
{
	uint16_t type;
	char *data;
	struct Code *next;
} Code;

static Code *queue, **queueEnd = &queue;
static int enabled, receiveMode = 3;
static long linesDecoded;
static char preamble[64], postamble[64];

__attribute__((constructor)) static void Init(void)
{
	memcpy(settings, defaults, sizeof settings);
}

static void SetFields(int block, const int *values, int filter)
{
	for (int i = 0; i < blockSize[block]; i++)
		if (filter & 1 << i)
			settings[block][i] = values[i];
}

static void GetFields(int block, int *values)
{
	memcpy(values, settings[block], blockSize[block] * sizeof(int));
}

#define SYMBOLOGY(name, block) \
	void CallSet##name(void *scanner, const int *values, int filter, int complete) { SetFields(block, values, filter); } \
	void CallGet##name(void *scanner, int *values) { GetFields(block, values); }

SYMBOLOGY(Codabar, CODABAR)
SYMBOLOGY(Code128, CODE128)
SYMBOLOGY(Code39, CODE39)
SYMBOLOGY(Code93, CODE93)
SYMBOLOGY(D2of5, D2OF5)
SYMBOLOGY(GS1, GS1)
SYMBOLOGY(I2of5, I2OF5)
SYMBOLOGY(MSI, MSI)
SYMBOLOGY(UPCEAN, UPCEAN)
SYMBOLOGY(PDF417, PDF417)
SYMBOLOGY(DataMatrix, DATAMATRIX)
SYMBOLOGY(QRCode, QRCODE)
SYMBOLOGY(Maxicode, MAXICODE)

void *CreateScannerClass(void) { return &queue; }
void DestroyScannerClass(void *scanner) { }

int CallSetGeneral(void *scanner, const int *values, int filter, int complete)
{
	SetFields(GENERAL, values, filter);
	return 0;
}

int CallGetGeneral(void *scanner, int *values)
{
	GetFields(GENERAL, values);
	return 0;
}

int CallDefault(void *scanner, int complete)
{
	memcpy(settings, defaults, sizeof settings);
	return 0;
}

int CallDisableAllBarcodes(void *scanner)
{
	for (int block = CODABAR; block < BLOCKS; block++)
		for (int i = 0; i < blockSize[block]; i++)
			if (enableFields[block] & 1 << i)
				settings[block][i] = 0;
	return 0;
}

// Enabling the scanner starts again at the first line of scanner.txt.
int CallEnable(void *scanner, int state)
{
	enabled = state;
	linesDecoded = 0;
	return 0;
}

int CallType(void *scanner) { return 1; }
int CallSetScanMode(void *scanner, int mode) { settings[GENERAL][0] = mode; return 0; }
int CallGetScanMode(void *scanner) { return settings[GENERAL][0]; }
int CallSetDataReceiveMode(void *scanner, int mode) { receiveMode = mode; return 0; }
int CallGetDataReceiveMode(void *scanner) { return receiveMode; }
int CallStop(void *scanner) { return 0; }
int CallConfigComplete(void *scanner) { return 0; }

int CallSetPreamble(void *scanner, const char *text)
{
	snprintf(preamble, sizeof preamble, "%s", text);
	return 0;
}

int CallGetPreamble(void *scanner, uint16_t *text, int length)
{
	ToWide(preamble, text, length);
	return 0;
}

int CallSetPostamble(void *scanner, const char *text)
{
	snprintf(postamble, sizeof postamble, "%s", text);
	return 0;
}

int CallGetPostamble(void *scanner, uint16_t *text, int length)
{
	ToWide(postamble, text, length);
	return 0;
}

// Decodes the next line of scanner.txt, a type character, a space and the data, into the queue.
int CallStart(void *scanner)
{
	if (!enabled)
		return ERR_NOT_ENABLED;
	FILE *file = fopen("scanner.txt", "r");
	if (!file)
		return ERR_NO_FILE;
	char *line = NULL;
	size_t size = 0;
	ssize_t length = 0;
	for (long i = 0; i <= linesDecoded && length >= 0; i++)
		length = getline(&line, &size, file);
	fclose(file);
	if (length <= 0)
	{
		free(line);
		return ERR_NO_CODE;
	}
	linesDecoded++;
	line[strcspn(line, "\r\n")] = 0;

	Code *code = calloc(1, sizeof(Code));
	code->type = (unsigned char)line[0];
	code->data = strdup(line[0] && line[1] ? line + 2 : "");
	*queueEnd = code;
	queueEnd = &code->next;
	free(line);
	return 0;
}

int CallGetScannerData(void *scanner, char *data, int length, uint16_t *type)
{
	Code *code = queue;
	if (!code)
		return -1;
	int count = strlen(code->data);
	if (count > length - 1)
		count = length - 1;
	memcpy(data, code->data, count);
	data[count] = 0;
	*type = code->type;

	queue = code->next;
	if (!queue)
		queueEnd = &queue;
	free(code->data);
	free(code);
	return count;
}

int CallEmptyQueue(void *scanner)
{
	char data[1];
	uint16_t type;
	while (CallGetScannerData(scanner, data, 1, &type) != -1)
		;
	return 0;
}

// ---- System: keys, the simulated battery, application versions, peripherals and resets ----

static int triggerMode = 1, keypadMode, keyModes[3];
static BOOL sdCard = 1, radio = 1, usbHost = 1;

typedef struct Application
{
	char *name;
	char *version;
	struct Application *next;
} Application;

static Application *applications;

static Application **FindApplication(const char *name)
{
	Application **application = &applications;
	while (*application && strcmp((*application)->name, name))
		application = &(*application)->next;
	return application;
}

// The simulated battery: a two-cell pack read in millivolts, which sags under the print head's
// load, and a backup cell.
#define BATTERY_EMPTY 6400
#define BATTERY_FULL 8400
#define PRINTING_SAG 400
#define BACKUP_EMPTY 2500
#define BACKUP_FULL 3200

static int batteryVoltage = 8000, backupVoltage = 3000;

static int Percent(int voltage, int empty, int full)
{
	int percent = (voltage - empty) * 100 / (full - empty);
	return percent < 0 ? 0 : percent > 100 ? 100 : percent;
}

static void Say(const char *what)
{
	printf("System: %s\n", what);
	fflush(stdout);
}

void *CreateSystemClass(void) { return &applications; }
void DestroySystemClass(void *system) { }

int CallSetTriggerMode(void *system, int mode) { triggerMode = mode; return 0; }
int CallGetTriggerMode(void *system) { return triggerMode; }
int CallSetKeypadMode(void *system, int mode) { keypadMode = mode; return 0; }
int CallGetKeypadMode(void *system) { return keypadMode; }

int CallSetKeyMode(void *system, int key, int mode)
{
	if (key < 0 || key > 2)
		return ERR_RANGE;
	keyModes[key] = mode;
	return 0;
}

int CallGetKeyMode(void *system, int key)
{
	return key < 0 || key > 2 ? -1 : keyModes[key];
}

int CallSetLeftKeyMode(void *system, int mode) { return CallSetKeyMode(system, 0, mode); }
int CallGetLeftKeyMode(void *system) { return CallGetKeyMode(system, 0); }

int CallBatteryVoltage(void *system) { return batteryVoltage; }
int CallBackupBatteryVoltage(void *system) { return backupVoltage; }
int CallBatteryLifePercent(void *system) { return Percent(batteryVoltage, BATTERY_EMPTY, BATTERY_FULL); }
int CallBackupBatteryLifePercent(void *system) { return Percent(backupVoltage, BACKUP_EMPTY, BACKUP_FULL); }
int CallPrintingBatteryLifePercent(void *system) { return Percent(batteryVoltage - PRINTING_SAG, BATTERY_EMPTY, BATTERY_FULL); }

// High energy printing needs half the battery left under load.
BOOL CallPrintingHighEnergy(void *system) { return CallPrintingBatteryLifePercent(system) >= 50; }

// The simulated battery is not on the charger.
int CallChargerState(void *system) { return 0xFF; }

int CallShowAbout(void *system, BOOL modal)
{
	printf("System: about");
	for (Application *application = applications; application; application = application->next)
		printf(" [%s %s]", application->name, application->version);
	printf("\n");
	fflush(stdout);
	return 0;
}

int CallShowBattery(void *system)
{
	printf("System: battery %d%% (%d mV), backup battery %d%% (%d mV)\n", CallBatteryLifePercent(system), batteryVoltage,
		CallBackupBatteryLifePercent(system), backupVoltage);
	fflush(stdout);
	return 0;
}

int CallRegisterApplicationVersion(void *system, const char *name, const char *version)
{
	Application **application = FindApplication(name);
	if (!*application)
	{
		*application = calloc(1, sizeof(Application));
		(*application)->name = strdup(name);
	}
	else
		free((*application)->version);
	(*application)->version = strdup(version);
	return 0;
}

int CallDeregisterApplicationVersion(void *system, const uint16_t *wideName)
{
	char *name = FromWide(wideName);
	Application **application = FindApplication(name), *found;
	free(name);
	if (!(found = *application))
		return ERR_NOT_REGISTERED;
	*application = found->next;
	free(found->name);
	free(found->version);
	free(found);
	return 0;
}

BOOL CallSysEnableSDCard(void *system, BOOL persist) { sdCard = 1; return 1; }
BOOL CallSysDisableSDCard(void *system, BOOL persist) { sdCard = 0; return 1; }
BOOL CallSysEnableRadio(void *system, BOOL persist) { radio = 1; return 1; }
BOOL CallSysDisableRadio(void *system, BOOL persist) { radio = 0; return 1; }
BOOL CallSysEnableUSBHost(void *system, BOOL persist) { usbHost = 1; return 1; }
BOOL CallSysDisableUSBHost(void *system, BOOL persist) { usbHost = 0; return 1; }

void CallSysSoftReset(void *system) { Say("soft reset"); }
void CallSysHardReset(void *system) { Say("hard reset"); }
void CallSysResetToBootloader(void *system) { Say("reset to bootloader"); }
void CallSysShutdown(void *system) { Say("shutdown"); }
void CallSysSuspend(void *system) { Say("suspend"); }
BOOL CallSysSyncClocks(void *system) { Say("clocks synchronized"); return 1; }

// ---- I2C: one bus holding the display board's GPIO expander ----

#define GPIO_EXPANDER 0x21

// Registers: 0 input, 1 output, 2 polarity inversion, 3 configuration.
static unsigned char expander[4] = { 0x00, 0xFF, 0x00, 0xFF };

BOOL CallI2cProbe(unsigned char address)
{
	return address == GPIO_EXPANDER;
}

static int CheckI2c(unsigned char address, const unsigned char *param, int paramLength, int valueLength)
{
	if (address != GPIO_EXPANDER)
		return ERR_NO_DEVICE;
	return paramLength < 1 || param[0] + valueLength > (int)sizeof expander ? ERR_RANGE : 0;
}

int CallI2cWrite(unsigned char address, const unsigned char *param, int paramLength, const unsigned char *value, int valueLength)
{
	int error = CheckI2c(address, param, paramLength, valueLength);
	if (!error)
		memcpy(expander + param[0], value, valueLength);
	return error;
}

int CallI2cRead(unsigned char address, const unsigned char *param, int paramLength, unsigned char *value, int valueLength)
{
	int error = CheckI2c(address, param, paramLength, valueLength);
	if (!error)
		memcpy(value, expander + param[0], valueLength);
	return error;
}
