// Plays the level's approach.
new Level().Run();
