/*
 * Holds the console menu tree sent by the server and finds the single menu marked to open on
 * login. A depth-first walk links each child to its parent as it descends, so the found item's
 * Path lists the titles from the root down, and the AutoOpen checks search that path for a section
 * name.
 */
using System;

namespace VelbeRio
{
  public class ConsoleMenuConfig
  {
    public ConsoleMenuItem[] MenuItems { get; set; }

    public ConsoleMenuItem FindMenuToAutoOpen()
    {
      if (MenuItems == null)
        return null;

      return FindMenuToAutoOpen(MenuItems);
    }

    /// <summary>
    /// Depth-first in array order: an item marked AutoOpenOnLogin wins before its children are
    /// looked at, and the first match ends the walk.
    /// </summary>
    private ConsoleMenuItem FindMenuToAutoOpen(ConsoleMenuItem[] menuItems)
    {
      foreach (var menu in menuItems)
      {
        if (menu.AutoOpenOnLogin)
          return menu;

        if (menu.MenuItems != null)
        {
          // Parents are set just before recursing, so Path on a returned child includes every
          // ancestor title; top-level items keep a null Parent.
          foreach (var item in menu.MenuItems)
            item.Parent = menu;
          var childMenu = FindMenuToAutoOpen(menu.MenuItems);
          if (childMenu != null)
            return childMenu;
        }
      }
      return null;

    }

    public bool AutoOpenDashboard()
    {
      // A null result makes the comparison false. Any ancestor title matches, ignoring case: a
      // path of Main\Dashboard\Charts returns true.
      return FindMenuToAutoOpen()?.Path.IndexOf("Dashboard", StringComparison.OrdinalIgnoreCase) > -1;
    }
    public bool AutoOpenManageDocs()
    {
      return FindMenuToAutoOpen()?.Path.IndexOf("Manage Docs", StringComparison.OrdinalIgnoreCase) > -1;
    }
    public bool AutoOpenMonitorStatus()
    {
      return FindMenuToAutoOpen()?.Path.IndexOf("Monitor Status", StringComparison.OrdinalIgnoreCase) > -1;
    }
    public bool AutoOpenExtraFeatures()
    {
      return FindMenuToAutoOpen()?.Path.IndexOf("Extra Features", StringComparison.OrdinalIgnoreCase) > -1;
    }
  }

  public class ConsoleMenuItem
  {
    public string Title { get; set; }
    public bool Visible { get; set; }
    public bool AutoOpenOnLogin { get; set; }
    public ConsoleMenuItem[] MenuItems { get; set; }

    public ConsoleMenuItem Parent { get; set; }

    public override string ToString()
    {
      return Title + ", " + (Visible ? "Visible" : "Hidden");
    }

    public string Path
    {
      get
      {
        if (Parent != null)
        {
          return Parent.Path + @"\" + Title;
        }
        return Title;
      }
    }
  }

}
