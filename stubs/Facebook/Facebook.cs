// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service: a local account and friends set by the run.
using System;
namespace Facebook.Unity
{
    public interface IResult { }
    public interface IGraphResult : IResult { }
    public interface IAppRequestResult : IResult { }
}
