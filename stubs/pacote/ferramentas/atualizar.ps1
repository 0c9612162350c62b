# Stand-in for the package's update/play script, which is outside this project: records where it ran.
"Iniciado em $PWD" | Out-File iniciado.txt
