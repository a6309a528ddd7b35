/*
 * Thin wrapper over a log4net logger in which each method forwards one message at its level. The
 * parameterless constructor names the logger after UpdateToolLogger itself. Passing a type names
 * it after that class instead. Logger exposes the underlying ILog for direct use.
 */
using log4net;
using System;

namespace PelteDex.ZalbeNo.Infrastructure.Logging;
public class UpdateToolLogger
{
	private readonly ILog log;

	public UpdateToolLogger()
	{
		this.log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
	}

	public UpdateToolLogger(Type type)
	{
		this.log = LogManager.GetLogger(type);
	}

	public void Info(string message)
	{
		this.log.Info(message);
	}
	public void Error(string message)
	{
		this.log.Error(message);
	}

	public void Error(string message, Exception exception)
	{
		this.log.Error(message, exception);
	}

	public void Debug(string message)
	{
		this.log.Debug(message);
	}

	public void Warn(string message)
	{
		this.log.Warn(message);
	}

	public ILog Logger
	{
		get
		{
			return this.log;
		}
	}
}
