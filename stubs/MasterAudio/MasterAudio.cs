// Stand-in for DarkTonic.MasterAudio: records what plays, mutes and unmutes.
using System;
namespace DarkTonic.MasterAudio
{
    public class MasterAudio { }
}
