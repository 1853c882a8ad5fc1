/*
 * Stand-in for Windows' user32.dll, built as libuser32.so: the four functions that
 * MainForm imports, on the X server's windows through Xlib. A window's handle is its
 * X window id, its class the class of its WM_CLASS and its text its WM_NAME.
 */
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>

typedef struct
{
	int left;
	int top;
	int right;
	int bottom;
} Rect;

static Display *display;

static void Connect(void)
{
	if (display == NULL)
		display = XOpenDisplay(NULL);
}

//True when the window's class and text match; a null class or text matches any:
static int Matches(Window window, const char *className, const char *windowText)
{
	int found = 1;

	if (className != NULL)
	{
		XClassHint hint = { NULL, NULL };
		XGetClassHint(display, window, &hint);
		found = hint.res_class != NULL && strcmp(hint.res_class, className) == 0;
		XFree(hint.res_name);
		XFree(hint.res_class);
	}
	if (found && windowText != NULL)
	{
		char *name = NULL;
		XFetchName(display, window, &name);
		found = name != NULL && strcmp(name, windowText) == 0;
		XFree(name);
	}
	return found;
}

//The first child of parent that matches after childAfter, looking down the tree when deep is set:
static Window Search(Window parent, Window childAfter, const char *className, const char *windowText, int deep)
{
	Window root, above, *children, found = 0;
	unsigned int count, i = 0;

	if (!XQueryTree(display, parent, &root, &above, &children, &count))
		return 0;

	if (childAfter != 0)
		while (i < count && children[i++] != childAfter);

	for (; i < count && found == 0; i++)
	{
		if (Matches(children[i], className, windowText))
			found = children[i];
		else if (deep)
			found = Search(children[i], 0, className, windowText, 1);
	}
	XFree(children);
	return found;
}

Window FindWindowEx(Window parent, Window childAfter, const char *className, const char *windowText)
{
	Connect();
	return Search(parent != 0 ? parent : DefaultRootWindow(display), childAfter, className, windowText, 0);
}

Window FindWindow(const char *className, const char *windowText)
{
	Connect();
	return Search(DefaultRootWindow(display), 0, className, windowText, 1);
}

//Moves the child's frame, its X parent, into newParent at the same place and returns the frame's old parent:
Window SetParent(Window child, Window newParent)
{
	Window root, frame, oldParent, *children;
	XWindowAttributes attributes;
	unsigned int count;

	Connect();
	if (!XQueryTree(display, child, &root, &frame, &children, &count))
		return 0;
	XFree(children);
	if (!XQueryTree(display, frame, &root, &oldParent, &children, &count) || !XGetWindowAttributes(display, frame, &attributes))
		return 0;
	XFree(children);

	XReparentWindow(display, frame, newParent, attributes.x, attributes.y);
	XSync(display, False);
	return oldParent;
}

int GetWindowRect(Window window, Rect *rectangle)
{
	XWindowAttributes attributes;
	Window child;

	Connect();
	if (!XGetWindowAttributes(display, window, &attributes))
		return 0;
	XTranslateCoordinates(display, window, attributes.root, 0, 0, &rectangle->left, &rectangle->top, &child);
	rectangle->right = rectangle->left + attributes.width;
	rectangle->bottom = rectangle->top + attributes.height;
	return 1;
}
