/*
 * Implements ILogService; LogException takes an exception, posCode and method name, and does
 * nothing with them.
 */
using Draberix.Printer.Application.Services;
using System;

namespace Draberix.Printer.EthernetWin.Infrastructure.Services
{
	public class LogService : ILogService
	{
		public LogService()
		{

		}
		
		public void LogException(Exception exception, string posCode, string methodName)
		{

		}
	}
}
