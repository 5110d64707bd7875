using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace ChoreoMasterMobile.Helper
{
	/// <summary>
	/// A MessageBox that opens centred on its owner window rather than on the screen. A CBT hook
	/// moves the box when it is activated, then removes itself.
	/// </summary>
	public static class MessageBoxEx
	{
		private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

		private const int WH_CBT = 5;
		private const int HCBT_ACTIVATE = 5;
		private const uint SWP_NOSIZE = 0x0001, SWP_NOZORDER = 0x0004, SWP_NOACTIVATE = 0x0010;

		[StructLayout(LayoutKind.Sequential)]
		private struct RECT
		{
			public int Left, Top, Right, Bottom;
		}

		[DllImport("user32.dll")] private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
		[DllImport("user32.dll")] private static extern bool UnhookWindowsHookEx(IntPtr hook);
		[DllImport("user32.dll")] private static extern IntPtr CallNextHookEx(IntPtr hook, int code, IntPtr wParam, IntPtr lParam);
		[DllImport("user32.dll")] private static extern bool GetWindowRect(IntPtr hWnd, out RECT rect);
		[DllImport("user32.dll")] private static extern bool SetWindowPos(IntPtr hWnd, IntPtr after, int x, int y, int cx, int cy, uint flags);
		[DllImport("kernel32.dll")] private static extern int GetCurrentThreadId();

		[ThreadStatic] private static IntPtr hook;
		[ThreadStatic] private static IntPtr ownerHandle;
		[ThreadStatic] private static HookProc hookProc;

		public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon)
		{
			ownerHandle = owner == null ? IntPtr.Zero : new WindowInteropHelper(owner).Handle;
			if (ownerHandle != IntPtr.Zero)
			{
				// The delegate is kept in a field so it is not collected while the hook is set.
				hookProc = CenterOnOwner;
				hook = SetWindowsHookEx(WH_CBT, hookProc, IntPtr.Zero, GetCurrentThreadId());
			}
			try
			{
				return owner == null ? MessageBox.Show(text, caption, button, icon) : MessageBox.Show(owner, text, caption, button, icon);
			}
			finally
			{
				Unhook();
			}
		}

		private static IntPtr CenterOnOwner(int code, IntPtr wParam, IntPtr lParam)
		{
			if (code == HCBT_ACTIVATE)
			{
				if (GetWindowRect(wParam, out var box) && GetWindowRect(ownerHandle, out var owner))
				{
					var x = owner.Left + (owner.Right - owner.Left - (box.Right - box.Left)) / 2;
					var y = owner.Top + (owner.Bottom - owner.Top - (box.Bottom - box.Top)) / 2;
					SetWindowPos(wParam, IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
				}
				var next = CallNextHookEx(hook, code, wParam, lParam);
				Unhook();
				return next;
			}
			return CallNextHookEx(hook, code, wParam, lParam);
		}

		private static void Unhook()
		{
			if (hook != IntPtr.Zero)
			{
				UnhookWindowsHookEx(hook);
				hook = IntPtr.Zero;
			}
		}
	}
}
