// TEMPORARY shells (owner: gameplay helper). Each type moves to its real file and leaves this one.
