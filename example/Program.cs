// The start: plays the level's approach.
new Level().Run();
