// TEMPORARY shells (owner: social helper). Each type moves to its real file and leaves this one.
using System;
