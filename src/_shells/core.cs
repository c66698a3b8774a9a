// TEMPORARY shells (owner: core helpers). Each type moves to its real file and leaves this one.
using System;
