using System;
using System.Web;
namespace GarraLor.HttpPipeline
{
  public class TimerModule : IHttpModule {
    public void Dispose() { }
    public void Init(HttpApplication httpApp) {
      // BeginRequest and EndRequest fire once each per request, so the two handlers bracket the
      // whole pipeline for that request.
      httpApp.BeginRequest += new EventHandler(OnBeginRequest);
      httpApp.EndRequest += new EventHandler(OnEndRequest);
    }
    public void OnBeginRequest(Object o, EventArgs ea) {
      HttpApplication httpApp = (HttpApplication) o;
      // Context.Items lives for one request only, so each request keeps its own start time under
      // this key.
      httpApp.Context.Items["began"] = System.DateTime.Now;
    }
    public void OnEndRequest(Object o, EventArgs ea) {
      HttpApplication httpApp = (HttpApplication) o;
      DateTime began = (System.DateTime)httpApp.Context.Items["began"];
      // Subtracting two DateTime values gives a TimeSpan, and its ToString yields text such as
      // 00:00:00.0150000 for the header.
      TimeSpan timeSpan = System.DateTime.Now - began;
      httpApp.Context.Response.AppendHeader("ElapsedTime", 
           timeSpan.ToString());
    }
  }
} 
