/*
 * Stand-in for softdefrag.dll, the native defragmentation engine and its driver, which these
 * machines lack. Written from its callers (Extern.cs, DefragEngine). Drive letter X is the
 * folder "X:\" in the working directory (stubs/volumes makes it). The analysis is real: it
 * walks the folder, asks the file system for each file's extents (FIEMAP) and flags, and the
 * disk's sizes (statvfs). Defragment and Optimize move clusters in the map only: files on disk
 * are not changed.
 */
#include <dirent.h>
#include <fcntl.h>
#include <linux/fiemap.h>
#include <linux/fs.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/ioctl.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <unistd.h>

/* laid out as Extern.STATISTIC */
typedef struct {
	int64_t total_space, free_space, clusters_per_256k, bytes_per_cluster, mft_size, total_moves;
	double time;
	int64_t fragmented, fragments, filecounter, dircounter, compressedcounter, mftfragmented;
	void *clusterMap, *eraseClusterMap;
	int udefrag_status;
} STATISTIC;

/* Extern.ErrCodes */
#define UDEFRAG_UNKNOWN_ERROR   (-1)
#define UDEFRAG_ALREADY_RUNNING (-2)
#define UDEFRAG_NO_MEM          (-4)

/* cluster states, as MapControl paints them */
enum { FREE_SPACE = 0, FRAGM_SPACE = 3, UNFRAGM_SPACE = 5, DIR_SPACE = 8, COMPRESSED_SPACE = 10 };

typedef int (*callback_t)(STATISTIC *);

typedef struct {
	char *path;
	int64_t size;
	int is_dir, extents, compressed;
	int64_t start, span, cells; /* where its cells lie in the map */
} item_t;

static char *map;
static int64_t map_size;
static STATISTIC stat_now;
static double percentage;
static volatile int stop_requested, running;

static item_t *items;
static int64_t item_count, item_capacity;

static int add_item(const char *path, int64_t size, int is_dir)
{
	if (item_count == item_capacity) {
		item_t *grown = realloc(items, (item_capacity * 2 + 64) * sizeof(item_t));
		if (!grown) return UDEFRAG_NO_MEM;
		items = grown;
		item_capacity = item_capacity * 2 + 64;
	}
	memset(&items[item_count], 0, sizeof(item_t));
	items[item_count].path = strdup(path);
	items[item_count].size = size;
	items[item_count].is_dir = is_dir;
	item_count++;
	return 0;
}

/* Folders and regular files under dir, in walk order; links and devices are passed over. */
static int walk(const char *dir)
{
	DIR *d = opendir(dir);
	struct dirent *e;
	char path[4096];
	struct stat s;
	int result = 0;

	if (!d) return UDEFRAG_UNKNOWN_ERROR;
	while (result == 0 && !stop_requested && (e = readdir(d))) {
		if (!strcmp(e->d_name, ".") || !strcmp(e->d_name, "..")) continue;
		snprintf(path, sizeof path, "%s/%s", dir, e->d_name);
		if (lstat(path, &s) != 0) continue;
		if (S_ISDIR(s.st_mode)) {
			result = add_item(path, s.st_size, 1);
			if (result == 0) walk(path);
		} else if (S_ISREG(s.st_mode)) {
			result = add_item(path, s.st_size, 0);
		}
	}
	closedir(d);
	return result;
}

static void free_items(void)
{
	for (int64_t i = 0; i < item_count; i++) free(items[i].path);
	item_count = 0;
}

static void report(callback_t callback, int64_t done, int64_t total)
{
	percentage = total > 0 ? (double)done / total * 100 : 100;
	if (callback) callback(&stat_now);
}

/* The file's extents and compressed flag, from the file system. */
static void read_file(item_t *it)
{
	struct fiemap fm;
	int flags = 0;
	int fd = open(it->path, O_RDONLY);

	if (fd < 0) return;
	memset(&fm, 0, sizeof fm);
	fm.fm_length = FIEMAP_MAX_OFFSET;
	fm.fm_flags = FIEMAP_FLAG_SYNC;
	if (ioctl(fd, FS_IOC_FIEMAP, &fm) == 0) it->extents = fm.fm_mapped_extents;
	if (ioctl(fd, FS_IOC_GETFLAGS, &flags) == 0) it->compressed = (flags & FS_COMPR_FL) != 0;
	close(fd);
}

static void set_cells(int64_t from, int64_t count, char state)
{
	for (int64_t i = from; i < from + count && i < map_size; i++) map[i] = state;
}

/*
 * Lays the items out in walk order, each in proportion to its size and at least one cell; a
 * fragmented file lies in as many pieces as it has extents, one free cell
 * between each two.
 */
static void place(item_t *it, int64_t *pos)
{
	int64_t cells = stat_now.total_space > 0 ? (int64_t)((double)it->size * map_size / stat_now.total_space) : 0;
	int64_t pieces = it->extents > 1 ? it->extents : 1;
	char state = it->is_dir ? DIR_SPACE : it->compressed ? COMPRESSED_SPACE : it->extents > 1 ? FRAGM_SPACE : UNFRAGM_SPACE;

	if (cells < pieces) cells = pieces;
	it->start = *pos;
	it->cells = cells;
	it->span = cells + pieces - 1;
	for (int64_t p = 0, laid = 0; p < pieces; p++) {
		int64_t size = cells / pieces + (p < cells % pieces);
		set_cells(*pos, size, state);
		*pos += size;
		laid += size;
		if (laid < cells) set_cells((*pos)++, 1, FREE_SPACE);
	}
}

static int analyze(char drive, callback_t callback, int passes)
{
	char root[4] = { drive, ':', '\\', 0 };
	struct statvfs vfs;
	int64_t pos = 0;
	int result;

	free_items();
	memset(&stat_now, 0, sizeof stat_now);
	stat_now.udefrag_status = running;
	if (statvfs(root, &vfs) != 0) return UDEFRAG_UNKNOWN_ERROR;
	stat_now.bytes_per_cluster = vfs.f_frsize;
	stat_now.total_space = (int64_t)vfs.f_blocks * vfs.f_frsize;
	stat_now.free_space = (int64_t)vfs.f_bavail * vfs.f_frsize;
	if (map) set_cells(0, map_size, FREE_SPACE);
	result = walk(root);
	if (result != 0) return result;

	for (int64_t i = 0; i < item_count && !stop_requested; i++) {
		item_t *it = &items[i];
		if (it->is_dir) {
			stat_now.dircounter++;
			stat_now.mft_size += it->size;
		} else {
			read_file(it);
			stat_now.filecounter++;
			if (it->compressed) stat_now.compressedcounter++;
			if (it->extents > 1) {
				stat_now.fragmented++;
				stat_now.fragments += it->extents;
			}
		}
		if (map) place(it, &pos);
		if (i % 8 == 7) report(callback, i + 1, item_count * passes);
	}
	return 0;
}

/* Puts each fragmented file's cells together, the freed cells after them. */
static void defragment(callback_t callback)
{
	for (int64_t i = 0; i < item_count && !stop_requested; i++) {
		item_t *it = &items[i];
		if (!it->is_dir && it->extents > 1) {
			if (map) {
				/* every cell behind the first gap moves */
				for (int64_t c = it->start, gap = 0; c < it->start + it->span && c < map_size; c++)
					if (map[c] == FREE_SPACE) gap = 1;
					else if (gap) stat_now.total_moves++;
				set_cells(it->start, it->cells, it->compressed ? COMPRESSED_SPACE : UNFRAGM_SPACE);
				set_cells(it->start + it->cells, it->span - it->cells, FREE_SPACE);
			}
			stat_now.fragmented--;
			stat_now.fragments -= it->extents;
			it->extents = 1;
		}
		if (i % 8 == 7) report(callback, item_count + i + 1, item_count * 2);
	}
}

/* Packs all used cells to the start of the map. */
static void optimize(void)
{
	int64_t to = 0;
	for (int64_t from = 0; from < map_size && map && !stop_requested; from++) {
		if (map[from] == FREE_SPACE) continue;
		if (from != to) {
			map[to] = map[from];
			map[from] = FREE_SPACE;
			stat_now.total_moves++;
		}
		to++;
	}
}

int sd_initialize(int64_t size)
{
	char *fresh = calloc(size > 0 ? size : 1, 1);
	if (!fresh) return UDEFRAG_NO_MEM;
	free(map);
	map = fresh;
	map_size = size;
	return 0;
}

int sd_dispose(void)
{
	free(map);
	map = NULL;
	map_size = 0;
	return 0;
}

/* Returns once the running job has ended, so that sd_dispose may follow at once. */
int sd_stop(void)
{
	stop_requested = 1;
	while (running) usleep(1000);
	return 0;
}

int sd_execute(char cmd, char drive, callback_t callback)
{
	int result;

	if (running) return UDEFRAG_ALREADY_RUNNING;
	running = cmd - 'a' + 'A';
	stop_requested = 0;
	result = analyze(drive, callback, cmd == 'a' ? 1 : 2);
	if (result == 0 && cmd != 'a') {
		defragment(callback);
		if (cmd == 'o') optimize();
	}
	if (result == 0) report(callback, 1, 1);
	running = 0;
	stat_now.udefrag_status = 0;
	return result;
}

int sd_get_status1(STATISTIC *pstat, double *pct)
{
	*pstat = stat_now;
	*pct = percentage;
	return 0;
}

/* The map, one state code a byte; asking for more than the map holds fails. */
int sd_get_status2(char *buffer, int size)
{
	if (!map || size > map_size) return UDEFRAG_UNKNOWN_ERROR;
	memcpy(buffer, map, size);
	return 0;
}

const char *sd_error2string(int code)
{
	switch (code) {
	case 0: return "success";
	case UDEFRAG_UNKNOWN_ERROR: return "the disk cannot be read";
	case UDEFRAG_ALREADY_RUNNING: return "the engine is already running";
	case -3: return "4 KB clusters are not supported";
	case UDEFRAG_NO_MEM: return "not enough memory";
	case -5: return "the disk is a CD-ROM";
	case -6: return "the disk is remote";
	case -7: return "the disk is assigned by SUBST";
	case -8: return "the disk is removable";
	default: return "unknown error";
	}
}
