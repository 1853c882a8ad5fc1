/*
 * Stand-in for the SalesLogix (SLX) main window that "Embedded" looks for: a top-level
 * window of class TmdiMain, holding MDIClient, holding TwndMainView2, holding TPanel,
 * a strip along the top. It shows them until it is killed.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>

static Display *display;

static Window Create(Window parent, char *className, int x, int y, int width, int height, unsigned long background)
{
	Window window = XCreateSimpleWindow(display, parent, x, y, width, height, 0, 0, background);
	XClassHint hint = { "slx", className };

	XSetClassHint(display, window, &hint);
	XMapWindow(display, window);
	return window;
}

int main(void)
{
	Window window;
	XEvent event;

	display = XOpenDisplay(NULL);
	if (display == NULL)
		return 1;

	window = Create(DefaultRootWindow(display), "TmdiMain", 40, 240, 520, 320, 0x808080);
	window = Create(window, "MDIClient", 0, 0, 520, 320, 0xa0a0a0);
	window = Create(window, "TwndMainView2", 10, 10, 500, 300, 0xffffff);
	Create(window, "TPanel", 20, 0, 360, 32, 0x4080c0);
	XFlush(display);

	while (1)
		XNextEvent(display, &event);
}
