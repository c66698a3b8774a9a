// TEMPORARY shells (owner: map/ui helper). Each type moves to its real file and leaves this one.
