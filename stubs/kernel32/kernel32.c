/* Stand-in for the two Windows kernel32 functions that NetSetting's IniFile calls, which Mono
 * lacks: GetPrivateProfileString and WritePrivateProfileString on an INI file ([section] lines,
 * key=value lines; names compare without case). NetSetting's build compiles it with gcc into the
 * program's folder as libkernel32.so, where Mono finds it for [DllImport("kernel32")]. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Trims white space (and the \r of a Windows line end) at both ends, in place. */
static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* The file's lines without their line ends, in a malloc'd array; *count gets their number. */
static char **read_lines(const char *path, int *count)
{
    char **lines = NULL, buffer[4096];
    FILE *file = fopen(path, "r");
    *count = 0;
    if (file == NULL)
        return NULL;
    while (fgets(buffer, sizeof buffer, file) != NULL)
    {
        buffer[strcspn(buffer, "\r\n")] = '\0';
        lines = realloc(lines, (*count + 1) * sizeof *lines);
        lines[(*count)++] = strdup(buffer);
    }
    fclose(file);
    return lines;
}

static void free_lines(char **lines, int count)
{
    while (count > 0)
        free(lines[--count]);
    free(lines);
}

/* 1 when the line is a section header, and *name then holds the section's name (in copy). */
static int section_of(const char *line, char *copy, char **name)
{
    char *s;
    strcpy(copy, line);
    s = trim(copy);
    if (*s != '[' || s[strlen(s) - 1] != ']')
        return 0;
    s[strlen(s) - 1] = '\0';
    *name = trim(s + 1);
    return 1;
}

/* The value when the line is "key=value" for this key, else NULL (the value points into copy). */
static char *value_of(const char *line, char *copy, const char *key)
{
    char *equals;
    strcpy(copy, line);
    equals = strchr(copy, '=');
    if (equals == NULL)
        return NULL;
    *equals = '\0';
    return strcasecmp(trim(copy), key) == 0 ? trim(equals + 1) : NULL;
}

int GetPrivateProfileString(const char *section, const char *key, const char *defaultValue,
                            char *returned, int size, const char *path)
{
    int count, i, inSection = 0;
    char **lines = read_lines(path, &count), copy[4096], *name, *value;
    const char *found = defaultValue != NULL ? defaultValue : "";
    for (i = 0; i < count; i++)
    {
        if (section_of(lines[i], copy, &name))
            inSection = strcasecmp(name, section) == 0;
        else if (inSection && (value = value_of(lines[i], copy, key)) != NULL)
        {
            found = value;
            break;
        }
    }
    if (size > 0)
    {
        strncpy(returned, found, size - 1);
        returned[size - 1] = '\0';
    }
    free_lines(lines, count);
    return size > 0 ? (int)strlen(returned) : 0;
}

/* Sets key=value in the section: the key's line is replaced in place, or the key is added at the
 * end of the section, or the section is added at the end of the file. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    int count, i, inSection = 0, keyLine = -1, sectionEnd = -1;
    char **lines = read_lines(path, &count), copy[4096], *name;
    FILE *file;
    for (i = 0; i < count && keyLine < 0; i++)
    {
        if (section_of(lines[i], copy, &name))
            inSection = strcasecmp(name, section) == 0;
        else if (inSection && value_of(lines[i], copy, key) != NULL)
            keyLine = i;
        if (inSection && *trim(strcpy(copy, lines[i])) != '\0')
            sectionEnd = i;
    }
    file = fopen(path, "w");
    if (file == NULL)
    {
        free_lines(lines, count);
        return 0;
    }
    for (i = 0; i < count; i++)
    {
        if (i == keyLine)
            fprintf(file, "%s=%s\n", key, value);
        else
            fprintf(file, "%s\n", lines[i]);
        if (i == sectionEnd && keyLine < 0)
            fprintf(file, "%s=%s\n", key, value);
    }
    if (sectionEnd < 0)
        fprintf(file, "[%s]\n%s=%s\n", section, key, value);
    fclose(file);
    free_lines(lines, count);
    return 1;
}
