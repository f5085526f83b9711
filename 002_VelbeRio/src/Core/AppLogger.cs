/*
 * Wraps an NLog logger so that every call is dropped until logging is switched on, either by the
 * LogEnabled registry value read when the type is first used or by a later EnableLogging call.
 */
using System;
using GalsaZa.WebDav.BrowserControl;
using NLog;

namespace VelbeRio.Core
{
  public static class AppLogger
  {

    static bool LogEnabled;

    static readonly Logger Logger;

    
    /// <summary>
    /// Runs once, before any member is first used, so the registry setting already applies to the
    /// earliest log call.
    /// </summary>
    static AppLogger()
    {
      Logger = LogManager.GetCurrentClassLogger();
      var registry = new Core.ConsoleRegistry();
      if (registry.TryGetValue<bool>("LogEnabled", false))
        EnableLogging();
    }

    public static void EnableLogging()
    {
      LogEnabled = true;
      // Also raises the WebDAV client's file logger to its most verbose level; nothing shown turns
      // either setting back off.
      FileLogger.Level = GalsaZa.WebDAV.Client.Logger.LogLevel.All;
    }

    public static void Debug(string message)
    {
      if (!LogEnabled) 
        return;
      Logger.Debug(message);
    }

    public static void Info(string message)
    {
      if (!LogEnabled) 
        return;
      Logger.Info(message);
    }
    public static void Warn(string message)
    {
      if (!LogEnabled) 
        return;
      Logger.Warn(message);
    }

    public static void Error(Exception ex)
    {
      if (!LogEnabled) 
        return;
      Logger.Error(ex);
    }
    public static void Error(Exception ex,string message)
    {
      if (!LogEnabled) 
        return;
      Logger.Error(ex,message);
    }

    public static void Fatal(Exception ex)
    {
      if (!LogEnabled) 
        return;
      Logger.Fatal(ex);
    }
    
  }



}
